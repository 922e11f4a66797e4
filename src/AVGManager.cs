/*
 * Chooses, runs and settles the game's story events (AVG entries). CheckAndGetAVGEvent scans the
 * countdown entries in player data and then the AVG table, filtering them by turn, time state,
 * mode, close list and condition (CheckConditionMatch and the AND/OR ID matcher). It keeps the
 * candidates with the lowest Type and picks one of them at random. The equipment/shop, outing,
 * time-state and end-of-slot entry points store an end callback in the action field and call
 * AVGExecute, which plays a lead-in, loads any extra addressables, starts the Dialogue System
 * conversation and registers a conversation-end handler. That handler records the event, applies
 * its results through DealAndGetAVGResultMSG, handles endings and exploration or fight hand-offs,
 * then invokes the callback. Nearly all state lives in the shared GlobalValues objects, so
 * PlayerActionNow and AdventureBtnIndex must be set before conditions are checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

/// <summary>
/// Holds no per-event state beyond the two fields at the end; everything else lives in
/// GlobalValues, so the static selection helpers and the instance execution methods see the same
/// player data, tables and current action.
/// </summary>
public class AVGManager
{
	/// <summary>
	/// Settles an equipment or shop action. It builds the follow-up that updates stats and shows
	/// the result message, then looks for a story event. With no event the follow-up runs without a
	/// dialogue; for equipment it waits for the panel's hide animation. With an event, the panel is
	/// closed, the event plays, and the follow-up runs from the event's end callback.
	/// </summary>
	public void NormalAVGExecute()
	{
		// uiview and finishedAction are assigned only when PlayerActionNow is EQUIPEMNT or SHOP;
		// for any other action both stay null.
		UIView uiview = null;
		Action finishedAction = null;
		string finishedStr = "";
		if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
		{
			uiview = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].GetComponentInChildren<UIView>();
			// A non-zero stability drop selects the message that appends the drop amount; a zero
			// drop uses the alternate text with no number.
			if (GlobalValues.GameValues.EquipDownBugs != 0)
			{
				// Text comes from the ResultMessage table, looked up by its lowercased key, in the
				// language read from settings, with the drop amount concatenated after it.
				finishedStr = GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage("EquipmentFinished", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + GlobalValues.GameValues.EquipDownBugs;
			}
			else
			{
				finishedStr = GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage("EquipmentFinished2", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
			}
			// Deferred until the equipment panel or the event has finished, so the stability and
			// HP changes and their messages appear after the screen is back on the main panel.
			finishedAction = delegate()
			{
				GlobalValues.GameValues.PlayerData.Bugs -= GlobalValues.GameValues.EquipDownBugs;
				// When stability falls below the first bug band's Max, CheckEquipBug is run on the
				// item in slot 1 of EquipNowList with all-zero arguments.
				if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
				{
					GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0, 0, 0);
				}
				GlobalFuncs.SystemMsgAddWords("機器人穩定值:\n" + GlobalValues.GameValues.PlayerData.Bugs, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				int beforeHP = GlobalValues.GameValues.PlayerData.NowHP;
				// HP is restored to the fraction of maximum HP saved before the equipment check.
				// Math.Round on a double rounds halves to even: max HP 200 at 0.75 gives 150,
				// while 201 at 0.5 gives 100.5, which becomes 100.
				GlobalValues.GameValues.PlayerData.NowHP = (int)Math.Round((double)((float)GlobalFuncs.GetHPMax() * GlobalValues.GameValues.BeforeEquipmentCheckHPPercent));
				GlobalFuncs.SystemMsgAddWords(string.Concat(new object[]
				{
					"機器人HP從:",
					beforeHP,
					"=>",
					GlobalValues.GameValues.PlayerData.NowHP,
					"(",
					GlobalValues.GameValues.BeforeEquipmentCheckHPPercent,
					")"
				}), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				// The first callback refreshes the adventure menu tip through
				// CheckAdventureAVG(false, false), which also rewrites this turn's outing events.
				// The second hides the result text, may start a robot talk for the ActionTimeEnd
				// trigger and may open the stability tutorial.
				GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], finishedStr, delegate
				{
					GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(CheckAdventureAVG(false, false));
				}, delegate
				{
					GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
					SynenixTalkData synenixTalkData = GlobalValues.GameValues.SynenixAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.ActionTimeEnd, false);
					if (synenixTalkData != null)
					{
						GlobalValues.GameValues.SynenixAction.ExecuteSynenixTalk(synenixTalkData, false);
					}
					// The tutorial opens only when stability is 90 or lower, it has not been shown
					// yet, and the event named by CHECK_BUG_DOWN_TUTORIAL_AVG is already in the
					// player's event history.
					if (GlobalValues.GameValues.PlayerData.Bugs <= 90)
					{
						if (!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(GlobalValues.AVG_PARAMETER.BUG_DOWN_TUTORIAL_AVG.ToString()) && GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.AVG_PARAMETER.CHECK_BUG_DOWN_TUTORIAL_AVG))
						{
							GlobalValues.GameValues.TutorialObj.Execute(GlobalValues.AVG_PARAMETER.BUG_DOWN_TUTORIAL_AVG.ToString(), true);
						}
					}
				}, null);
				// The action is cleared right after the message is set up, so any later condition
				// check no longer treats the player as equipping.
				GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
			};
		}
		else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
		{
			uiview = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel].GetComponentInChildren<UIView>();
			finishedStr = "ShopFinished";
			// The shop follow-up shows the purchase summary stored in ShopBoughtMessage, with the
			// same tip refresh and robot-talk check as the equipment path but no stat changes or
			// tutorial.
			finishedAction = delegate()
			{
				GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], GlobalValues.GameValues.ShopBoughtMessage, delegate
				{
					GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(CheckAdventureAVG(false, false));
				}, delegate
				{
					GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
					SynenixTalkData synenixTalkData = GlobalValues.GameValues.SynenixAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.ActionTimeEnd, false);
					if (synenixTalkData != null)
					{
						GlobalValues.GameValues.SynenixAction.ExecuteSynenixTalk(synenixTalkData, false);
					}
				}, null);
				GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
			};
		}
		// The chosen event is stored globally so the end-of-event code and later checks can read
		// it; null means no event passed the filters this time.
		GlobalValues.GameValues.NowExecuteAVGData = CheckAndGetAVGEvent();
		if (GlobalValues.GameValues.NowExecuteAVGData == null)
		{
			if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
			{
				// ReturnMainPanel hides the equipment view; assigning its hide-finished callback
				// makes the stat update and message wait until that animation has ended.
				GlobalFuncs.ReturnMainPanel();
				uiview.HideBehavior.OnFinished.Action = delegate(GameObject obj)
				{
					finishedAction.Invoke();
				};
				return;
			}
			if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
			{
				// With no event after shopping, the purchase summary is shown at once, without
				// waiting on the shop view, running the robot-talk check or clearing
				// PlayerActionNow.
				GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], GlobalValues.GameValues.ShopBoughtMessage, delegate
				{
					GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(CheckAdventureAVG(false, false));
				}, delegate
				{
					GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
				}, null);
				return;
			}
		}
		else
		{
			// Right-click stays disabled from here until the event's end callback turns it back
			// on.
			GlobalValues.GameValues.isCouldRightClick = false;
			GlobalFuncs.ReturnMainPanel();
			// The event starts only after the panel's hide animation finishes, so the dialogue
			// does not open over a closing panel.
			uiview.HideBehavior.OnFinished.Action = delegate(GameObject obj)
			{
				// Stored in the action field and passed to AVGExecute as the end callback. It
				// restores right-click, refreshes the adventure tip, then runs the equipment or
				// shop follow-up.
				this.action = delegate(Transform tra)
				{
					GlobalValues.GameValues.isCouldRightClick = true;
					GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(CheckAdventureAVG(false, false));
					finishedAction.Invoke();
				};
				this.AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, this.action, "一般執行AVG:\n", true);
				// The hide callback is cleared after its single use, so a later hide of the same
				// view does not start this event again.
				uiview.HideBehavior.OnFinished.Action = null;
			};
		}
	}

	/// <summary>
	/// Second stage of the table scan for the entry at dataI. The entry is dropped if an event the
	/// player has already seen closes it; otherwise it is added to AVGList when every condition in
	/// CheckConditionMatch holds. closeStr collects the skip notes for one combined log line.
	/// </summary>
	public static void CheckAndGetAVGEventELSE(ref List<AVGData> AVGList, ref string closeStr, ref int dataI)
	{
		bool isClosed = false;
		// Before the game is finished the normal close table applies; afterwards the after-finish
		// table is used. A close row takes effect when its own ID is in the player's history and
		// its CloseIDList names this entry.
		foreach (AVGCloseData avgcloseData in (!GlobalValues.GameValues.PlayerData.IsAfterFinish) ? GlobalValues.GameValues.AVGCloseDataArr : GlobalValues.GameValues.AfterFinishAVGCloseDataArr)
		{
			if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(avgcloseData.ID) && avgcloseData.CloseIDList.Contains(GlobalValues.GameValues.AVGDataArr[dataI].ID))
			{
				isClosed = true;
				closeStr = closeStr + "(可略過)===" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "該事件已關閉,不會再進行檢查,因為已觸發了ID" + avgcloseData.ID + "===";
				// A closed event is also taken off the countdown dictionary, so a pending
				// countdown for it will not fire later. Either way the scan stops at the first
				// closing row.
				if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(GlobalValues.GameValues.AVGDataArr[dataI].ID))
				{
					GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Remove(GlobalValues.GameValues.AVGDataArr[dataI].ID);
					break;
				}
				break;
			}
		}
		if (!isClosed && CheckConditionMatch(dataI, false, false))
		{
			AVGList.Add(GlobalValues.GameValues.AVGDataArr[dataI]);
		}
	}

	/// <summary>
	/// Returns the single event to run now, or null. Ready countdown events are gathered first,
	/// then each table entry that passes the type, mode, uniqueness, time-state, turn, close and
	/// condition filters. The lowest Type wins and ties are broken at random, unless the end-of-day
	/// event is present. As side effects it saves the candidate list to ThisCheckAVGList, removes
	/// the chosen event from the countdown dictionary and writes debug messages.
	/// </summary>
	public static AVGData CheckAndGetAVGEvent()
	{
		List<AVGData> avgList = new List<AVGData>();
		AVGData selectedAVG = null;
		AVGData countdownAVG = null;
		string closeStr = "";
		if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Count != 0)
		{
			// Only countdowns whose remaining value has reached zero or below are ready; entries
			// still counting down are ignored here.
			Dictionary<int, int> countdownReadyDict = GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Where((KeyValuePair<int, int> unit) => unit.Value <= 0).ToDictionary((KeyValuePair<int, int> pair) => pair.Key, (KeyValuePair<int, int> pair) => pair.Value);
			List<AVGData> countdownList = new List<AVGData>();
			string countdownIDStr = "";
			foreach (KeyValuePair<int, int> keyValuePair in countdownReadyDict)
			{
				AVGData countdownData = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData unit) => unit.ID == keyValuePair.Key);
				int[] timeStateArr;
				try
				{
					// Time states are written as numbers joined by 'or' in any letter case:
					// "1or4OR8" splits into 1, 4 and 8. Any piece that is not a number makes
					// int.Parse throw, and the entry then gets an empty list.
					timeStateArr = (from x in Regex.Split(countdownData.TimeState, "or", RegexOptions.IgnoreCase)
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					timeStateArr = new int[0];
					string errorStr = ex.ToString() + "\nAVGData裡ID為[" + countdownData.ID.ToString() + "]的時間狀態格式有誤[可能輸入了既非or又不是數字的字串]";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				// Unlike the ordinary scan below, a countdown has no 0 wildcard: it fires only
				// when the current time state is listed. A ready countdown whose time does not
				// match keeps its dictionary entry and is tested again at the next check.
				if (timeStateArr.Contains((int)GlobalValues.GameValues.PlayerData.TimeNow))
				{
					bool isClosed = false;
					// Same close-table test as CheckAndGetAVGEventELSE, but a closed countdown is
					// only skipped here, not removed from the dictionary.
					foreach (AVGCloseData avgcloseData in (!GlobalValues.GameValues.PlayerData.IsAfterFinish) ? GlobalValues.GameValues.AVGCloseDataArr : GlobalValues.GameValues.AfterFinishAVGCloseDataArr)
					{
						if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(avgcloseData.ID) && avgcloseData.CloseIDList.Contains(countdownData.ID))
						{
							closeStr = closeStr + "(可略過)===" + countdownData.ID + "該事件已關閉,不會再進行檢查,因為已觸發了ID" + avgcloseData.ID + "===";
							isClosed = true;
							break;
						}
					}
					if (!isClosed)
					{
						countdownList.Add(countdownData);
						countdownIDStr = countdownIDStr + countdownData.ID + ",";
					}
				}
			}
			// More than one ready countdown at the same time only produces a warning; the priority
			// pick below still chooses one.
			if (countdownList.Count > 1)
			{
				GlobalFuncs.SystemMsgAddWords("注意目前有以下倒數任務回合倒數與時間已到唷(此狀況會判斷哪個優先權高,一樣就選一個,但這種會有兩種倒數任務啟動的狀況通常要避免出現):\n" + countdownIDStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			}
			if (countdownList.Count != 0)
			{
				// Lower Type means higher priority. Ready countdowns with Types 3, 1 and 1 keep
				// the two Type 1 entries, and one of them is chosen at random.
				int minPri = countdownList.Min((AVGData unit) => unit.Type);
				countdownList = (from unit in countdownList
				where unit.Type == minPri
				select unit).ToList<AVGData>();
				// The integer overload of Random.Range excludes its upper bound, so every index
				// from 0 to Count - 1 can be picked.
				countdownAVG = countdownList[UnityEngine.Random.Range(0, countdownList.Count)];
				GlobalFuncs.SystemMsgAddWords("[倒數任務]的ID:" + countdownAVG.ID + "(沒意外應該要執行,若最後沒執行代表他被其他優先權取代了)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				// The winning countdown joins the ordinary candidates and must still beat them on
				// Type in the final pick.
				avgList.Add(countdownAVG);
			}
		}
		int avgCount = GlobalValues.GameValues.AVGDataArr.Length;
		for (int i = 0; i < avgCount; i++)
		{
			int[] turnArr;
			try
			{
				turnArr = (from x in Regex.Split(GlobalValues.GameValues.AVGDataArr[i].Turn, "or", RegexOptions.IgnoreCase)
				select int.Parse(x)).ToArray<int>();
			}
			catch (Exception ex)
			{
				turnArr = new int[0];
				string errorStr = ex.ToString() + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[i].ID.ToString() + "]的回合狀態格式有誤[可能輸入了非or又非數字的字串]";
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
			int[] timeStateArr;
			try
			{
				timeStateArr = (from x in Regex.Split(GlobalValues.GameValues.AVGDataArr[i].TimeState, "or", RegexOptions.IgnoreCase)
				select int.Parse(x)).ToArray<int>();
			}
			catch (Exception ex)
			{
				timeStateArr = new int[0];
				string errorStr = ex.ToString() + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[i].ID.ToString() + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]";
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
			// Type 0 and Type 4 entries are never picked by this scan.
			if (GlobalValues.GameValues.AVGDataArr[i].Type != 0 && GlobalValues.GameValues.AVGDataArr[i].Type != 4)
			{
				// ModeType 2 entries are eligible only after the game is finished and ModeType 1
				// entries only before it; other mode values are eligible in both.
				if (GlobalValues.GameValues.AVGDataArr[i].ModeType != 2 || GlobalValues.GameValues.PlayerData.IsAfterFinish)
				{
					if (GlobalValues.GameValues.AVGDataArr[i].ModeType != 1 || !GlobalValues.GameValues.PlayerData.IsAfterFinish)
					{
						// An event already in the history is skipped only when its Type is flagged
						// unique in TYPE_IS_UNIQUE; other types can repeat.
						if (!(GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.GameValues.AVGDataArr[i].ID) && GlobalValues.AVG_PARAMETER.TYPE_IS_UNIQUE[(int)GlobalValues.GameValues.AVGDataArr[i].Type]))
						{
							// During the time states listed in CHECK_AVG_TIME_STATE_ARR, only
							// types allowed by TYPE_COULD_OPEN_IN_TIME_STATE_AVG pass.
							if (!GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR.Contains(GlobalValues.GameValues.PlayerData.TimeNow) || GlobalValues.AVG_PARAMETER.TYPE_COULD_OPEN_IN_TIME_STATE_AVG[(int)GlobalValues.GameValues.AVGDataArr[i].Type])
							{
								// A 0 in the Turn or TimeState list matches any value. Turn "3or5"
								// passes on turns 3 and 5; "0" passes on every turn.
								if (turnArr.Contains(0) || turnArr.Contains((int)GlobalValues.GameValues.PlayerData.Turns))
								{
									if (timeStateArr.Contains(0) || timeStateArr.Contains((int)GlobalValues.GameValues.PlayerData.TimeNow))
									{
										// Close-table and condition checks run last, only for
										// entries that already passed the cheaper filters above.
										CheckAndGetAVGEventELSE(ref avgList, ref closeStr, ref i);
									}
								}
							}
						}
					}
				}
			}
		}
		// A copy of all candidates, taken before the priority filter, so CheckAdventureAVG can ask
		// whether an event stored earlier is still eligible.
		GlobalValues.GameValues.ThisCheckAVGList = avgList.ToList<AVGData>();
		if (avgList.Count > 0)
		{
			GlobalFuncs.SystemMsgAddWords("目前選到的事件ID列表有這些:\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			for (int j = 0; j < avgList.Count; j++)
			{
				GlobalFuncs.SystemMsgAddWords(avgList[j].ID.ToString() + "(優先權" + avgList[j].Type + ")\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			}
			// The end-of-day event is looked up before filtering, so it replaces the random pick
			// whenever it is among the candidates, whatever its Type.
			AVGData endDayAVG = avgList.Find((AVGData x) => x.ID == GlobalValues.AVG_PARAMETER.END_DAY_AVG_ID);
			int minPri = avgList.Min((AVGData unit) => unit.Type);
			avgList = (from unit in avgList
			where unit.Type == minPri
			select unit).ToList<AVGData>();
			selectedAVG = avgList[UnityEngine.Random.Range(0, avgList.Count)];
			if (endDayAVG != null)
			{
				selectedAVG = endDayAVG;
			}
			GlobalFuncs.SystemMsgAddWords(string.Concat(new object[]
			{
				"最後選擇了:",
				selectedAVG.ID,
				"(優先權",
				selectedAVG.Type,
				")"
			}), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			// Removing the chosen event from the countdown dictionary keeps it from firing again
			// through the countdown path; countdowns that lost the pick keep their entries.
			if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(selectedAVG.ID))
			{
				GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Remove(selectedAVG.ID);
			}
		}
		if (closeStr != "")
		{
			GlobalFuncs.SystemMsgAddWords(closeStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		}
		return selectedAVG;
	}

	/// <summary>
	/// Returns true when every condition string of entry dataI holds, reading AVGDataArr or, with
	/// isCheckExplore, ExploreDataArr. Each string is "type^param^param", checked in order; the
	/// first failing one sets false and stops the loop. With isCheck, action conditions are tested
	/// as if the player were doing that action, and PlayerActionNow is put back before returning.
	/// </summary>
	public static bool CheckConditionMatch(int dataI, bool isCheck = false, bool isCheckExplore = false)
	{
		// Saved so the isCheck path, which overwrites PlayerActionNow below, can restore it at the
		// end.
		GlobalValues.GAME_PARAMETER.PlayerAction_ENUM playerActionNow = GlobalValues.GameValues.PlayerActionNow;
		if (isCheck)
		{
			// In check mode a fresh ShopData replaces the current one, so shop conditions compare
			// against its default ID rather than a shop the player visited.
			GlobalValues.GameValues.thisShopData = new ShopData();
		}
		string dataName = "AVGData";
		if (isCheckExplore)
		{
			dataName = "ExploreData";
		}
		int[] timeStateArr;
		if (isCheckExplore)
		{
			try
			{
				timeStateArr = (from x in Regex.Split(GlobalValues.GameValues.ExploreDataArr[dataI].TimeState, "or", RegexOptions.IgnoreCase)
				select int.Parse(x)).ToArray<int>();
			}
			catch (Exception ex)
			{
				timeStateArr = new int[0];
				string errorStr = "ExploreData裡ID為[" + GlobalValues.GameValues.ExploreDataArr[dataI].ID.ToString() + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]" + ex.ToString();
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
		}
		else
		{
			try
			{
				timeStateArr = (from x in Regex.Split(GlobalValues.GameValues.AVGDataArr[dataI].TimeState, "or", RegexOptions.IgnoreCase)
				select int.Parse(x)).ToArray<int>();
			}
			catch (Exception ex)
			{
				timeStateArr = new int[0];
				string errorStr = "AVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID.ToString() + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]" + ex.ToString();
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
		}
		// An entry with no conditions leaves isMatch true.
		int conditionCount = 0;
		if (isCheckExplore)
		{
			conditionCount = GlobalValues.GameValues.ExploreDataArr[dataI].ConditionList.Count;
		}
		else
		{
			conditionCount = GlobalValues.GameValues.AVGDataArr[dataI].ConditionList.Count;
		}
		bool isMatch = true;
		for (int i = 0; i < conditionCount; i++)
		{
			string conditionStr = "";
			if (isCheckExplore)
			{
				conditionStr = GlobalValues.GameValues.ExploreDataArr[dataI].ConditionList[i];
			}
			else
			{
				conditionStr = GlobalValues.GameValues.AVGDataArr[dataI].ConditionList[i];
			}
			// The leading field picks the rule. It is parsed outside any try block, so a
			// non-numeric type throws out of this method.
			int conditionType = int.Parse(conditionStr.Split(new char[]
			{
				'^'
			})[0]);
			int dataID = GlobalValues.GameValues.AVGDataArr[dataI].ID;
			if (isCheckExplore)
			{
				dataID = GlobalValues.GameValues.ExploreDataArr[dataI].ID;
			}
			// Type 1 is an action condition, "1^action^param", where action is a PlayerAction_ENUM
			// value and param narrows it to job IDs, invention result IDs, equipment IDs, an
			// outing ID or a shop ID.
			if (conditionType == 1)
			{
				// Action conditions may not share a time state with CHECK_AVG_TIME_STATE_ARR; such
				// an entry is reported and fails.
				if (GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR.Intersect(timeStateArr).Any<int>())
				{
					string errorStr = dataName + " ID[" + dataID.ToString() + "]表格事件類型寫非行動事件但觸發時間狀態卻寫" + GlobalValues.GameValues.AVGDataArr[dataI].TimeState + "(您不能寫" + string.Join<int>(",", GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR) + "其中一個數字)";
					if (isCheckExplore)
					{
						errorStr = dataName + " ID[" + dataID.ToString() + "]表格事件類型寫非行動事件但觸發時間狀態卻寫" + GlobalValues.GameValues.ExploreDataArr[dataI].TimeState + "(您不能寫" + string.Join<int>(",", GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR) + "其中一個數字)";
					}
					Debug.LogError(errorStr);
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					isMatch = false;
					break;
				}
				int actionType = 0;
				string actionParam = "";
				try
				{
					// If either field is missing or the action is not a number, the error is
					// logged and actionType stays 0 with an empty parameter.
					actionType = int.Parse(conditionStr.Split(new char[]
					{
						'^'
					})[1]);
					actionParam = conditionStr.Split(new char[]
					{
						'^'
					})[2];
				}
				catch (Exception ex)
				{
					string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是欄位沒有至少要輸入0或相接的資料該數字不是數字]" + ex.ToString();
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (isCheck)
				{
					// In check mode the current action is forced to the condition's own action, so
					// only the parameter is tested.
					GlobalValues.GameValues.PlayerActionNow = (GlobalValues.GAME_PARAMETER.PlayerAction_ENUM)actionType;
				}
				// For a job action, the job being worked (JobDataArr at PlayerJobIndex) must be
				// one of the 'or'-separated IDs; "12or15" passes for job 12 or 15.
				if ((int)GlobalValues.GameValues.PlayerActionNow == actionType && GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB)
				{
					try
					{
						if (!(from x in Regex.Split(actionParam, "or", RegexOptions.IgnoreCase)
						select int.Parse(x)).ToList<int>().Contains(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID))
						{
							isMatch = false;
							break;
						}
						continue;
					}
					catch (Exception ex)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了非數字的字串或& or,因為工作沒有& or]" + ex.ToString();
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
				}
				// For an invention action, InventionResultID must be in the 'or' list.
				if ((int)GlobalValues.GameValues.PlayerActionNow == actionType && GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
				{
					try
					{
						if (!(from x in Regex.Split(actionParam, "or", RegexOptions.IgnoreCase)
						select int.Parse(x)).ToList<int>().Contains(GlobalValues.GameValues.InventionResultID))
						{
							isMatch = false;
							break;
						}
						if (!isMatch)
						{
							break;
						}
						continue;
					}
					catch (Exception ex)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[輸入非數字的字串然後開發沒有&與or]" + ex.ToString();
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
				}
				// For an equipment action, the parameter is '&'-joined groups matched against the
				// items currently equipped, using the same AND/OR rule as condition types 2 and 3.
				if ((int)GlobalValues.GameValues.PlayerActionNow == actionType && GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
				{
					try
					{
						string[] equipStrArr = actionParam.Split(new char[]
						{
							'&'
						});
						isMatch = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.EquipNowList, equipStrArr, dataID, conditionType, isCheckExplore, false);
						if (!isMatch)
						{
							break;
						}
						continue;
					}
					catch (Exception ex)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]" + ex.ToString();
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
				}
				// For an outing, the parameter is one outing ID compared with the outing at
				// AdventureBtnIndex; CheckAdventureAVG sets that index before each check so every
				// outing spot is tested in turn.
				if ((int)GlobalValues.GameValues.PlayerActionNow == actionType && GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
				{
					try
					{
						int adventureID = int.Parse(actionParam);
						if (GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].ID != adventureID)
						{
							isMatch = false;
							break;
						}
						continue;
					}
					catch (Exception ex)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]" + ex.ToString();
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
				}
				// For a shop, the parameter is one shop ID compared with thisShopData.ID.
				if ((int)GlobalValues.GameValues.PlayerActionNow == actionType && GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
				{
					try
					{
						int shopID = int.Parse(actionParam);
						if (GlobalValues.GameValues.thisShopData.ID != shopID)
						{
							isMatch = false;
							break;
						}
						continue;
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\n" + dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
				}
				// Reached when the current action differs from the condition's action or is a kind
				// not handled above; the condition fails.
				isMatch = false;
				break;
			}
			// Type 2, "2^ids": ids are '&'-joined groups of 'or' alternatives that must be in the
			// event history.
			if (conditionType == 2)
			{
				string[] idStrArr = conditionStr.Split(new char[]
				{
					'^'
				})[1].Split(new char[]
				{
					'&'
				});
				isMatch = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.HasAVGList, idStrArr, dataID, conditionType, isCheckExplore, false);
				if (isMatch)
				{
					continue;
				}
				break;
			}
			else if (conditionType == 3)
			{
				// Type 3 uses the same ID groups, tested against the items currently equipped.
				string[] idStrArr = conditionStr.Split(new char[]
				{
					'^'
				})[1].Split(new char[]
				{
					'&'
				});
				isMatch = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.EquipNowList, idStrArr, dataID, conditionType, isCheckExplore, false);
				if (isMatch)
				{
					continue;
				}
				break;
			}
			else
			{
				// Type 4, "4^attr^value", is a stat threshold. Unparsable fields are reported, but
				// the check still runs with 0 in their place.
				if (conditionType == 4)
				{
					int attrType = 0;
					bool isAttrTypeOK = int.TryParse(conditionStr.Split(new char[]
					{
						'^'
					})[1], out attrType);
					int needValue = 0;
					bool isNeedValueOK = int.TryParse(conditionStr.Split(new char[]
					{
						'^'
					})[2], out needValue);
					if (!isAttrTypeOK || !isNeedValueOK)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					// Attribute 8 is a combined rule: Strength, Drive, Calculation and Performance
					// must each reach the value. Any other code is the name of a PlayerData
					// property in CONDITION_ATTR_TYPE_ENUM.
					if (attrType != 8)
					{
						string attrName = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.CONDITION_ATTR_TYPE_ENUM), attrType);
						try
						{
							if (attrName == null)
							{
								string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了不存在於我們規定格式的數值]";
								GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
								Debug.LogError(errorStr);
							}
							else
							{
								// The property is read by reflection and unboxed to int, so the
								// enum name must match an int property of PlayerData; a mismatch
								// throws and lands in the catch below.
								int attrValue = (int)typeof(PlayerData).GetProperty(attrName).GetValue(GlobalValues.GameValues.PlayerData);
								// Attribute 9 is an upper bound: the condition passes only while
								// the value is below the target. Every other attribute is a lower
								// bound: with a target of 50, 49 fails and 50 passes.
								if (attrType == 9)
								{
									if (attrValue >= needValue)
									{
										isMatch = false;
										break;
									}
								}
								else if (attrValue < needValue)
								{
									isMatch = false;
									break;
								}
							}
						}
						catch (Exception)
						{
							string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了不存在於我們規定格式的數值]";
							GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
							Debug.LogError(errorStr);
						}
						continue;
					}
					if (GlobalValues.GameValues.PlayerData.Strength >= needValue && GlobalValues.GameValues.PlayerData.Drive >= needValue && GlobalValues.GameValues.PlayerData.Calculation >= needValue && GlobalValues.GameValues.PlayerData.Performance >= needValue)
					{
						continue;
					}
					isMatch = false;
					break;
				}
				else if (conditionType == 6)
				{
					// Type 6, "6^tech^value", uses tech as a 1-based index into TECH_TYPE_STR_ARR.
					int techType = 0;
					bool isTechTypeOK = int.TryParse(conditionStr.Split(new char[]
					{
						'^'
					})[1], out techType);
					int needTechValue = 0;
					bool isNeedTechValueOK = int.TryParse(conditionStr.Split(new char[]
					{
						'^'
					})[2], out needTechValue);
					if (!isTechTypeOK || !isNeedTechValueOK)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					// The index must lie in 1..Length. With three tech names, 3 reads
					// TECH_TYPE_STR_ARR[2], while 0 or 4 is reported and the loop moves on to the
					// next condition.
					if (GlobalValues.JOB_PARAMETER.TECH_TYPE_STR_ARR.Length < techType || techType <= 0)
					{
						string errorStr = dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[輸入的種類數字[" + techType.ToString() + "]不存在能找到的範圍]";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						continue;
					}
					string techName = GlobalValues.JOB_PARAMETER.TECH_TYPE_STR_ARR[techType - 1];
					if ((int)typeof(PlayerData).GetProperty(techName).GetValue(GlobalValues.GameValues.PlayerData) >= needTechValue)
					{
						continue;
					}
					isMatch = false;
					break;
				}
				else
				{
					// Type 5, "5^weeks": the current week must be in the 'or' list, so "1or3"
					// passes in weeks 1 and 3. A list that fails to parse becomes empty and the
					// condition fails.
					if (conditionType == 5)
					{
						int[] weekArr;
						try
						{
							weekArr = (from x in Regex.Split(conditionStr.Split(new char[]
							{
								'^'
							})[1], "or", RegexOptions.IgnoreCase)
							select int.Parse(x)).ToArray<int>();
						}
						catch (Exception ex)
						{
							weekArr = new int[0];
							string errorStr = ex.ToString() + "\n" + dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
							GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
							Debug.LogError(errorStr);
						}
						if (weekArr.Contains(GlobalValues.GameValues.PlayerData.Week))
						{
							continue;
						}
						isMatch = false;
						break;
					}
					else if (conditionType == 999)
					{
						// Type 999, "999^job^level": the player must own that job with GoodTime at
						// or above level. Both fields are parsed without a try, so bad text
						// throws.
						int checkJobID = int.Parse(conditionStr.Split(new char[]
						{
							'^'
						})[1]);
						int goodLV = int.Parse(conditionStr.Split(new char[]
						{
							'^'
						})[2]);
						PlayerHasJobUnit playerHasJobUnit = GlobalValues.GameValues.PlayerData.HasJobList.Find((PlayerHasJobUnit listUnit) => listUnit.ID == checkJobID);
						if (playerHasJobUnit != null && playerHasJobUnit.GoodTime >= goodLV)
						{
							continue;
						}
						isMatch = false;
						break;
					}
					else
					{
						// Type 7 tests ID groups against active and passive skills combined into
						// one list.
						if (conditionType == 7)
						{
							string[] idStrArr = conditionStr.Split(new char[]
							{
								'^'
							})[1].Split(new char[]
							{
								'&'
							});
							isMatch = checkAndGetAVGEventsCommonIDCheck((from cross in GlobalValues.GameValues.PlayerData.HasSkillList.Concat(GlobalValues.GameValues.PlayerData.HasPassiveSkillList)
							select cross).ToList<int>(), idStrArr, dataID, conditionType, isCheckExplore, false);
							if (isMatch)
							{
								continue;
							}
							break;
						}
						else if (conditionType == 8)
						{
							// Type 8 tests ID groups against owned items; the last argument makes
							// the matcher choose the concept or backpack list per item.
							string[] idStrArr = conditionStr.Split(new char[]
							{
								'^'
							})[1].Split(new char[]
							{
								'&'
							});
							isMatch = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.HasBackpackItemList, idStrArr, dataID, conditionType, isCheckExplore, true);
							if (isMatch)
							{
								continue;
							}
							break;
						}
						else if (conditionType == 9)
						{
							// Type 9 marks a countdown event. It always fails here, so such an
							// entry reaches the candidate list only through CountdownAVGTurnDict.
							// Types 0 and 4 are reported as invalid for it.
							if (GlobalValues.GameValues.AVGDataArr[dataI].Type == 4 || GlobalValues.GameValues.AVGDataArr[dataI].Type == 0)
							{
								Debug.LogError("AVG ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID.ToString() + "]的倒數任務Type不能是" + GlobalValues.GameValues.AVGDataArr[dataI].Type);
							}
							isMatch = false;
							break;
						}
						else if (conditionType == 10)
						{
							// Type 10, "10^role^level": the player's affection for that role must
							// reach the level.
							int roleID = 0;
							int lv = 0;
							try
							{
								roleID = int.Parse(conditionStr.Split(new char[]
								{
									'^'
								})[1]);
							}
							catch (Exception ex)
							{
								string errorStr = ex.ToString() + "\n" + dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是欄位資料該數字不是數字]";
								GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
								Debug.LogError(errorStr);
							}
							try
							{
								lv = int.Parse(conditionStr.Split(new char[]
								{
									'^'
								})[2]);
							}
							catch (Exception ex)
							{
								string errorStr = ex.ToString() + "\n" + dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是欄位資料該數字不是數字]";
								GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
								Debug.LogError(errorStr);
							}
							if (!GlobalValues.GameValues.AVGRoleIDWithFileDataArr.Any((AVGRoleIDWithFileData x) => x.ID == roleID))
							{
								string errorStr = "AVGData資料ID為[" + dataID.ToString() + "]的觸發條件裡角色ID[" + roleID.ToString() + "],AVGRoleIDWithFileData裡沒有該ID";
								GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
								Debug.LogError(errorStr);
							}
							else
							{
								// A role with no entry yet is added with affection 0 before the
								// comparison, so the first check also creates the key.
								if (!GlobalValues.GameValues.PlayerData.RoleLoveDict.ContainsKey(roleID))
								{
									GlobalValues.GameValues.PlayerData.RoleLoveDict.Add(roleID, 0);
								}
								if (GlobalValues.GameValues.PlayerData.RoleLoveDict[roleID] >= lv)
								{
									continue;
								}
								isMatch = false;
								break;
							}
						}
						else if (conditionType == 11)
						{
							int probability = 0;
							try
							{
								probability = int.Parse(conditionStr.Split(new char[]
								{
									'^'
								})[1]);
							}
							catch (Exception ex)
							{
								string errorStr = ex.ToString() + "\n" + dataName + "資料ID為[" + dataID.ToString() + "]的觸發條件裡種類是[" + conditionType.ToString() + "]格式有誤[應該是欄位資料該數字不是數字]";
								GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
								Debug.LogError(errorStr);
							}
							// Type 11 is a random gate. Random.Range(0, 100) yields 0 to 99, and
							// the condition fails when the roll exceeds the chance, so a chance of
							// 30 passes on rolls 0 through 30, which is 31 out of 100.
							int roll = UnityEngine.Random.Range(0, 100);
							GlobalFuncs.SystemMsgAddWords("\n目前為機率條件,你設定的是機率[" + probability.ToString() + "]%\nUnity給你擲到[" + roll.ToString() + "](大於設定機率就是沒通過)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
							if (roll > probability)
							{
								isMatch = false;
								break;
							}
						}
					}
				}
			}
		}
		// Every break above leaves the loop and reaches this restore, so check mode does not leak
		// its forced action.
		if (isCheck)
		{
			GlobalValues.GameValues.PlayerActionNow = playerActionNow;
		}
		return isMatch;
	}

	/// <summary>
	/// Tests '&amp;'-separated groups against playerHasIDList. Each group is a list of 'or'
	/// alternatives and needs at least one owned ID, and all groups must pass. With owned IDs 3 and
	/// 7, "3or5&amp;7" passes while "5&amp;7" fails on its first group.
	/// </summary>
	private static bool checkAndGetAVGEventsCommonIDCheck(List<int> playerHasIDList, string[] tmpStrArr, int avgID, int conditionType, bool isExplore, bool isbackpack = false)
	{
		bool result = true;
		for (int i = 0; i < tmpStrArr.Length; i++)
		{
			int[] orIDArr;
			try
			{
				// A group that fails to parse is logged and becomes empty; the while loop then
				// does not run and that group does not change the result.
				orIDArr = (from x in Regex.Split(tmpStrArr[i], "or", RegexOptions.IgnoreCase)
				select int.Parse(x)).ToArray<int>();
			}
			catch (Exception ex)
			{
				string dataName = "AVG";
				if (isExplore)
				{
					dataName = "Explore";
				}
				orIDArr = new int[0];
				string errorStr = "格式有誤，請檢查" + dataName + "Data.xlsx,ID為[" + avgID.ToString() + "]的觸發條件裡種類為[" + conditionType.ToString() + "]的是否參數有打錯[非數字或多打&與or]" + ex.ToString();
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
			int orCount = orIDArr.Length;
			int orIndex = 0;
			while (orIndex < orCount)
			{
				// For items, the list is chosen per ID: Type 0 items are looked up in the concept
				// list, others in the backpack list. An ID missing from BackpackItemData is
				// reported and tested against whichever list was last chosen.
				if (isbackpack)
				{
					BackpackItemData backpackItemData = Array.Find<BackpackItemData>(GlobalValues.GameValues.BackpackItemDataArr, (BackpackItemData unit) => unit.ID == orIDArr[orIndex]);
					if (backpackItemData == null)
					{
						string dataName = "AVG";
						if (isExplore)
						{
							dataName = "Explore";
						}
						string errorStr = "格式有誤，請檢查" + dataName + "Data.xlsx,ID為[" + avgID.ToString() + "]的觸發條件裡種類為[" + conditionType.ToString() + ",裡的Backpack ID[" + orIDArr[orIndex].ToString() + "]不存在於BackpackItemData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					else if (backpackItemData.Type == 0)
					{
						playerHasIDList = GlobalValues.GameValues.PlayerData.HasConceptList;
					}
					else
					{
						playerHasIDList = GlobalValues.GameValues.PlayerData.HasBackpackItemList;
					}
				}
				// Finding one alternative ends this group as passed.
				if (playerHasIDList.Contains(orIDArr[orIndex]))
				{
					break;
				}
				// Failing on the last alternative means no alternative was owned, so the whole
				// check fails; later groups are still scanned but cannot set it back to true.
				if (orIndex == orCount - 1)
				{
					result = false;
				}
				orIndex++;
			}
		}
		return result;
	}

	/// <summary>
	/// Applies each result of an event to PlayerData and builds a colored summary. Results are
	/// "type^data" strings handled in list order. With isCheck true the summary is still produced
	/// but most changes are skipped, so the text can be previewed; the job-tip flag and button of
	/// result 1 are set in both modes.
	/// </summary>
	public string DealAndGetAVGResultMSG(AVGData executeAVGData, bool isCheck = false)
	{
		string msg = "";
		int resultCount = executeAVGData.ResultList.Count;
		// With two or more results the summary gets a header, and each result is numbered from 1.
		if (resultCount > 1)
		{
			msg += "獲得結果(效果)有多個\n";
		}
		for (int i = 0; i < resultCount; i++)
		{
			string resultStr = executeAVGData.ResultList[i];
			int resultType = 0;
			try
			{
				// A type that fails to parse leaves resultType 0, which matches no branch, so only
				// the newline is added for it.
				resultType = int.Parse(resultStr.Split(new char[]
				{
					'^'
				})[0]);
			}
			catch (Exception ex)
			{
				string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果的結果種類打錯了,可能是非數字的字串或用錯符號";
				GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(errorStr);
			}
			if (resultCount > 1)
			{
				int resultNo = i + 1;
				msg = msg + "第" + resultNo.ToString() + "個結果(效果):\n";
			}
			// Result 1 unlocks jobs from an '&' list. Each ID is added through UpdatePlayerJob and
			// recorded in DayJobIDUnlockList; the name lookup throws for an unknown ID and is
			// reported in the catch.
			if (resultType == 1)
			{
				GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Job_Tip"] = true;
				GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Job_Tip].SetActive(true);
				msg += "獲得工作:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int j = 0; j < resultIDCount; j++)
				{
					UpdatePlayerJob updatePlayerJob = new UpdatePlayerJob();
					if (!isCheck)
					{
						updatePlayerJob.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j], false, null);
						GlobalValues.GameValues.DayJobIDUnlockList.Add(resultIDArr[j]);
					}
					try
					{
						msg = msg + Array.Find<JobData>(GlobalValues.GameValues.JobDataArr, (JobData unit) => unit.ID == resultIDArr[j]).Lang_Name + ",";
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的工作ID不存在於JobData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
			}
			else if (resultType == 2)
			{
				// Result 2 gives items from an '&' list; concepts (item Type 0) and ordinary items
				// go to different lists.
				msg += "獲得道具:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int k = 0; k < resultIDCount; k++)
				{
					BackpackItemData backpackItemData = Array.Find<BackpackItemData>(GlobalValues.GameValues.BackpackItemDataArr, (BackpackItemData unit) => unit.ID == resultIDArr[k]);
					if (backpackItemData == null)
					{
						string errorStr = "AVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的道具ID不存在於BackpackItemData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					else
					{
						if (!isCheck)
						{
							if (backpackItemData.Type == 0)
							{
								new UpdatePlayerConcept().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[k], true, null);
							}
							else
							{
								new UpdatePlayerBackpackItem().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[k], true, null);
							}
						}
						msg = msg + backpackItemData.Lang_Name + ",";
					}
				}
			}
			else if (resultType == 3)
			{
				// Result 3 gives equipment by ID.
				msg += "獲得裝備:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int l = 0; l < resultIDCount; l++)
				{
					if (!isCheck)
					{
						new UpdatePlayerEquipment().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[l], true, null);
					}
					try
					{
						msg = msg + Array.Find<EquipmentData>(GlobalValues.GameValues.EquipmentDataArr, (EquipmentData unit) => unit.ID == resultIDArr[l]).Lang_Name + ",";
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的裝備ID不存在於EquipmentData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
			}
			else if (resultType == 9)
			{
				// Result 9 gives chips by ID.
				msg += "獲得晶片:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int m = 0; m < resultIDCount; m++)
				{
					if (!isCheck)
					{
						new UpdatePlayerChip().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[m], true, null);
					}
					try
					{
						msg = msg + Array.Find<ChipData>(GlobalValues.GameValues.ChipDataArr, (ChipData unit) => unit.ID == resultIDArr[m]).Lang_Name + ",";
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的裝備ID不存在於ChipData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
			}
			else if (resultType == 5)
			{
				// Result 5 opens outing spots, adding each to the player's outings and to
				// DayAdventureIDUnlockList.
				msg += "開啟外出:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int n = 0; n < resultIDCount; n++)
				{
					if (!isCheck)
					{
						new UpdatePlayerAdventure().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[n], false, null);
						GlobalValues.GameValues.DayAdventureIDUnlockList.Add(resultIDArr[n]);
					}
					try
					{
						msg = msg + Array.Find<AdventureData>(GlobalValues.GameValues.AdventureDataArr, (AdventureData unit) => unit.ID == resultIDArr[n]).Lang_Name + ",";
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的外出ID不存在於AdventureData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
			}
			else if (resultType == 999)
			{
				// Result 999 is "999^" followed by one digit for the attribute and then the signed
				// amount. "999^2-3" lowers attribute 2 by 3; "999^510" raises every attribute by
				// 10.
				msg += "基礎屬性永久加成:";
				string attrStr = resultStr.Split(new char[]
				{
					'^'
				})[1];
				int attrType = int.Parse(attrStr.Substring(0, 1));
				int addValue = int.Parse(attrStr.Substring(1));
				// Code 0, or a code above the enum's name count, is reported, and the break leaves
				// the result loop, so results listed after it are not applied.
				if (attrType > Enum.GetNames(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM)).Length || attrType == 0)
				{
					GlobalFuncs.SystemMsgAddWords("\n<i><color='#ff0000'>*****Error*****\n錯誤的屬性格式:" + attrStr + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
					break;
				}
				if (attrType == 5)
				{
					msg += "全部增加";
					msg += addValue.ToString();
					int attrTypeCount = Enum.GetNames(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM)).Length;
					// Code 5 walks enum values 1 up to the count minus one and adds the amount to
					// each attribute by name.
					for (int attrIndex = 1; attrIndex < attrTypeCount; attrIndex++)
					{
						string attrName = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM), attrIndex);
						int nowValue = 0;
						try
						{
							nowValue = (int)typeof(PlayerData).GetProperty(attrName).GetValue(GlobalValues.GameValues.PlayerData);
						}
						catch (Exception ex)
						{
							string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
							GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
							Debug.LogError(errorStr);
						}
						int newValue = nowValue + addValue;
						msg = msg + "\n" + attrName + "目前是:" + newValue.ToString();
						if (!isCheck)
						{
							// SetAttrBase is given the absolute new value, found by parsing the
							// same name in ATTR_BASE_ENUM, so Enum.Parse throws unless both enums
							// share the name.
							new SetAttrBase((GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM)Enum.Parse(typeof(GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM), attrName), newValue);
						}
					}
				}
				else
				{
					string attrName = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM), attrType);
					msg += attrName;
					if (addValue < 0)
					{
						msg += "減少";
					}
					else
					{
						msg += "增加";
					}
					msg += addValue.ToString();
					int nowValue = 0;
					try
					{
						nowValue = (int)typeof(PlayerData).GetProperty(attrName).GetValue(GlobalValues.GameValues.PlayerData);
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					int newValue = nowValue + addValue;
					msg = msg + "\n所以目前是:" + newValue.ToString();
					if (!isCheck)
					{
						new SetAttrBase((GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM)Enum.Parse(typeof(GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM), attrName), newValue);
					}
				}
			}
			else if (resultType == 998)
			{
				// Results 998, 996, 995, 994 and 993 add a signed amount to popularity,
				// assessment, money, stability and master affection; a negative amount is shown as
				// a decrease.
				msg += "人氣值增減:";
				int addPopularity = 0;
				try
				{
					addPopularity = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (addPopularity < 0)
				{
					msg += "減少";
				}
				else
				{
					msg += "增加";
				}
				msg += addPopularity.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.PlayerData.Popularity += addPopularity;
				}
			}
			else if (resultType == 997)
			{
				// Result 997 gives concepts. Names come from BackpackItemData, and an unknown ID
				// is shown as the bare number.
				msg += "獲得概念:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int j = 0; j < resultIDCount; j++)
				{
					if (!isCheck)
					{
						new UpdatePlayerConcept().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j], true, null);
					}
					try
					{
						msg = msg + Array.Find<BackpackItemData>(GlobalValues.GameValues.BackpackItemDataArr, (BackpackItemData unit) => unit.ID == resultIDArr[j]).Lang_Name + ",";
					}
					catch (Exception ex)
					{
						string errorStr = ex.ToString() + "\n很可能BackpackItemData.xlsx沒有該概念ID:[" + resultIDArr[j].ToString() + "]";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
						msg = msg + resultIDArr[j].ToString() + ",";
					}
				}
			}
			else if (resultType == 996)
			{
				msg += "評價增減:";
				int addAssessment = 0;
				try
				{
					addAssessment = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (addAssessment < 0)
				{
					msg += "減少";
				}
				else
				{
					msg += "增加";
				}
				msg += addAssessment.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.PlayerData.Assessment += addAssessment;
				}
			}
			else if (resultType == 995)
			{
				msg += "金錢增減:";
				int addMoney = 0;
				try
				{
					addMoney = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (addMoney < 0)
				{
					msg += "減少";
				}
				else
				{
					msg += "增加";
				}
				msg += addMoney.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.PlayerData.Money += addMoney;
				}
			}
			else if (resultType == 994)
			{
				msg += "Bug增減:";
				int addBugs = 0;
				try
				{
					addBugs = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (addBugs < 0)
				{
					msg += "減少";
				}
				else
				{
					msg += "增加";
				}
				msg += addBugs.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.PlayerData.Bugs += addBugs;
				}
			}
			else if (resultType == 6)
			{
				// Result 6 schedules a countdown, "6^id@turns". "6^300@2" adds event 300 with a
				// count of 2 to CountdownAVGTurnDict; CheckAndGetAVGEvent fires it once the count
				// is at or below zero and its time state matches.
				int countdownAVGID = 0;
				int countdownTurn = 0;
				try
				{
					countdownAVGID = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'@'
					})[0]);
					countdownTurn = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'@'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]倒數任務事件效果的倒數ID與時間可能不是數字,";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				AVGData countdownAVGData = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData unit) => unit.ID == countdownAVGID);
				if (countdownAVGData != null)
				{
					msg = string.Concat(new object[]
					{
						msg,
						"[",
						countdownTurn,
						"]回合後時間狀態為[",
						countdownAVGData.TimeState,
						"]將會啟動ID為[",
						countdownAVGID,
						"]的任務"
					});
				}
				else
				{
					string errorStr = "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果啟動的倒數AVG ID[" + countdownAVGID.ToString() + "]不存在AVGData";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int[] timeStateArr;
				try
				{
					timeStateArr = (from x in Regex.Split(Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData unit) => unit.ID == countdownAVGID).TimeState, "or", RegexOptions.IgnoreCase)
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					timeStateArr = new int[0];
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + countdownAVGID.ToString() + "]事件效果結果的TimeState[時間]格式打錯了,可能打了非or的字串,注意這邊不能輸入&";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				// This is only a warning; the countdown is still scheduled below.
				if (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Intersect(timeStateArr).Any<int>())
				{
					string errorStr = "AVGData裡ID[" + countdownAVGID.ToString() + "]事件效果結果的TimeState[時間]最好要填1,4,8,9,填其他的會導致有機會無法啟動";
					Debug.LogError(errorStr);
					GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + errorStr + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				}
				// An ID already counting down is reported and left unchanged; the dictionary holds
				// one count per event.
				if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(countdownAVGID))
				{
					Debug.LogError("待啟動的CountdownAVGTurnDict不能有同樣的id[Key]" + countdownAVGID.ToString());
					GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n待啟動的CountdownAVGTurnDict不能有同樣的id[Key]" + countdownAVGID.ToString() + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				}
				else
				{
					GlobalFuncs.SystemMsgAddWords(countdownTurn.ToString() + "回合後會啟動事件ID為" + countdownAVGID.ToString() + "\n的AVG(注意回合到未啟動可能會被優先權篩選掉)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
					if (!isCheck)
					{
						GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Add(countdownAVGID, countdownTurn);
					}
				}
			}
			else if (resultType == 4)
			{
				// Result 4 removes items, again sending concepts and backpack items to their own
				// lists by item Type.
				msg += "移除背包道具:";
				int[] resultIDArr = new int[0];
				try
				{
					resultIDArr = (from x in resultStr.Split(new char[]
					{
						'^'
					})[1].Split(new char[]
					{
						'&'
					})
					select int.Parse(x)).ToArray<int>();
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				int resultIDCount = resultIDArr.Length;
				for (int j = 0; j < resultIDCount; j++)
				{
					BackpackItemData backpackItemData = Array.Find<BackpackItemData>(GlobalValues.GameValues.BackpackItemDataArr, (BackpackItemData unit) => unit.ID == resultIDArr[j]);
					if (backpackItemData == null)
					{
						string errorStr = "AVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是提供的道具ID不存在於BackpackItemData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
					else
					{
						if (!isCheck)
						{
							if (backpackItemData.Type == 0)
							{
								new UpdatePlayerConcept().Remove(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
							}
							else
							{
								new UpdatePlayerBackpackItem().Remove(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
							}
						}
						msg = msg + backpackItemData.Lang_Name + ",";
					}
				}
			}
			else if (resultType == 993)
			{
				msg += "對主人好感度增減:";
				int addMasterLove = 0;
				try
				{
					addMasterLove = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (addMasterLove < 0)
				{
					msg += "減少";
				}
				else
				{
					msg += "增加";
				}
				msg += addMasterLove.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.PlayerData.MasterLove += addMasterLove;
				}
			}
			else if (resultType == 7)
			{
				// Result 7 queues an exploration, "7^id" or "7^id@node", with the node defaulting
				// to 0. The ID, as a string, must be a key of ExploreFSMResLoadDic.
				msg += "開啟探索ID:";
				string exploreStr = resultStr.Split(new char[]
				{
					'^'
				})[1];
				int exploreID = 0;
				int exploreNodeID = 0;
				try
				{
					exploreID = int.Parse(exploreStr.Split(new char[]
					{
						'@'
					})[0]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (exploreStr.Contains("@"))
				{
					try
					{
						exploreNodeID = int.Parse(exploreStr.Split(new char[]
						{
							'@'
						})[1]);
					}
					catch (Exception ex)
					{
						string errorStr = "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號" + ex.ToString();
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
				msg += exploreID.ToString();
				string exploreKey = exploreID.ToString().ToLower();
				if (!GlobalValues.GameObjs.ExploreFSMResLoadDic.ContainsKey(exploreKey))
				{
					string errorStr = "AVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]輸入的 Explore ID[" + exploreKey + "]不存在於ExploreFSM Addresable裡";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				else if (!isCheck)
				{
					// This only flags the exploration; the conversation-end handler in AVGExecute
					// opens it after the dialogue.
					GlobalValues.GameValues.IsThisAVGEndWillExplore = true;
					GlobalValues.GameValues.NowExploreNodeID = exploreNodeID;
					GlobalValues.GameValues.NowExploreFSM = GlobalValues.GameObjs.ExploreFSMResLoadDic[exploreKey];
				}
			}
			else if (resultType == 8)
			{
				// Result 8 queues a fight by FightData ID; an unknown ID is reported, but the
				// fight flag stays set.
				msg += "開啟戰鬥ID:";
				int attrValue = 0;
				try
				{
					attrValue = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[1]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				msg += attrValue.ToString();
				if (!isCheck)
				{
					GlobalValues.GameValues.IsThisAVGEndWillFight = true;
					GlobalValues.GameValues.NowFightData = Array.Find<FightData>(GlobalValues.GameValues.FightDataArr, (FightData x) => x.ID == attrValue);
					GlobalValues.GameValues.NowFightID = attrValue;
					if (GlobalValues.GameValues.NowFightData == null)
					{
						string errorStr = "AVGData裡ID[" + executeAVGData.ID.ToString() + "]事件效果結果為[" + resultType.ToString() + "]的格式輸入的FightData ID不存在於FightData";
						GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
						Debug.LogError(errorStr);
					}
				}
			}
			msg += "\n";
		}
		// An event with no results returns an empty string without the color tag.
		if (msg != "")
		{
			msg = "<color='#3bcdb2'>" + msg + "</color>";
		}
		GlobalFuncs.ShowAllPlayerData();
		return msg;
	}

	/// <summary>
	/// Parses the '&amp;' list after the first '^', adds each ID to list and appends it to msg
	/// followed by a comma. int.Parse runs outside any try, so a bad ID throws.
	/// </summary>
	private void DealAndGetAVGResultMSGCommonAddID(ref string msg, string resultStr, List<int> list)
	{
		int[] idArr = (from x in resultStr.Split(new char[]
		{
			'^'
		})[1].Split(new char[]
		{
			'&'
		})
		select int.Parse(x)).ToArray<int>();
		int idCount = idArr.Length;
		for (int i = 0; i < idCount; i++)
		{
			list.Add(idArr[i]);
			msg = msg + idArr[i] + ",";
		}
	}

	/// <summary>
	/// Runs the event with the given ID. An unknown ID is reported, and endAction runs at once with
	/// the main camera's transform, so the caller's flow continues without a dialogue.
	/// </summary>
	public void CheckAVGIDAndExexute(int avgID, UnityAction<Transform> endAction, string addWords = "", bool isAddBefore = false)
	{
		AVGData avgdata = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData x) => x.ID == avgID);
		if (avgdata == null)
		{
			string errorStr = "AVGData裡ID為[" + avgID.ToString() + "]不存在於AVGData";
			GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
			Debug.LogError(errorStr);
			endAction.Invoke(Camera.main.transform);
			return;
		}
		this.AVGExecute(avgdata, endAction, addWords, isAddBefore);
	}

	/// <summary>
	/// Coroutine that waits for the loads started by AVGExecute's handler and reports progress in
	/// LoadingPercent. Each frame the completion fractions of all tasks are multiplied, so two
	/// tasks at 0.5 and 0.8 show 0.4. Once every task is done, loadResCompleted starts the stored
	/// conversation and the loop ends.
	/// </summary>
	private IEnumerator Bootstrap()
	{
		yield return new WaitForSeconds(0.001f);
		bool isStart = false;
		float percent = 1f;
		while (!isStart)
		{
			if (GlobalValues.GameObjs.LoadTaskList.Count != 0)
			{
				bool[] isDoneArr = new bool[GlobalValues.GameObjs.LoadTaskList.Count];
				for (int i = 0; i < GlobalValues.GameObjs.LoadTaskList.Count; i++)
				{
					if (i == 0)
					{
						percent = 1f;
					}
					percent *= GlobalFuncs.CalculatePercentComplete(GlobalValues.GameObjs.LoadTaskList[i]);
					if (GlobalValues.GameObjs.LoadTaskList[i].IsDone)
					{
						isDoneArr[i] = true;
					}
					else
					{
						isDoneArr[i] = false;
					}
				}
				GlobalValues.GameValues.LoadingPercent = percent;
				// Completion is reached only if the scan hits the last index without finding an
				// unfinished task.
				for (int j = 0; j < isDoneArr.Length; j++)
				{
					if (!isDoneArr[j])
					{
						break;
					}
					if (j == isDoneArr.Length - 1 && isDoneArr[j])
					{
						isStart = true;
						this.loadResCompleted();
					}
				}
			}
			else
			{
				// With no tasks in the list, the conversation starts at once.
				isStart = true;
				this.loadResCompleted();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Fades the loading overlay out over 0.2 seconds, hides it when the tween completes, and
	/// starts the conversation whose title AVGExecute stored in thisLodingAVG.
	/// </summary>
	private void loadResCompleted()
	{
		GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<CanvasGroup>().DOFade(0f, 0.2f).OnComplete(new TweenCallback(this.FadeCompleted));
		Debug.LogError("thisLodingAVG:" + this.thisLodingAVG);
		DialogueManager.StartConversation(this.thisLodingAVG);
	}

	private void FadeCompleted()
	{
		Debug.LogError("FadeCompleted");
		GlobalValues.GameObjs.AllSceneLoadingPanel.SetActive(false);
	}

	/// <summary>
	/// Starts an event's conversation and wires up its end. The start itself is wrapped in
	/// BeforeAVGEndHandle: outside conversation test mode this method stores the handler and plays
	/// the lead-in animation chosen by the event's Type, and in test mode the handler runs at once.
	/// At conversation end the registered handler records the event, applies its results, then
	/// calls endAction or defers it behind an exploration or fight.
	/// </summary>
	public void AVGExecute(AVGData executeAVGData, UnityAction<Transform> endAction, string addWords = "", bool isAddBefore = false)
	{
		string dialogueTitle = executeAVGData.ID.ToString() ?? "";
		string talkStr = "ID[" + executeAVGData.ID.ToString() + "]的事件啟動中....\n事件的名字是[" + executeAVGData.Lang_Name + "]\n備註是[" + executeAVGData.Note + "]\n";
		// Conversations are keyed by the event ID string; an event without its own key falls back
		// to the shared Common conversation.
		bool isContainTitleID = GlobalValues.GameValues.ConversationTileDict.ContainsKey(dialogueTitle);
		GlobalFuncs.SystemMsgAddWords(talkStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		// A robot talk still open is closed before this event's end listener is registered below.
		if (DialogueManager.currentConversationState != null)
		{
			DialogueManager.ConversationController.Close();
		}
		// The standard dialogue UI on the event panel is installed before any conversation starts.
		DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
		GlobalFuncs.BeforeAVGEndHandle = delegate()
		{
			// The lead-in panel is deactivated only after its hide animation ends; the time-action
			// panel, if showing, is hidden the same way.
			GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<UIView>().HideBehavior.OnFinished.Action = delegate(GameObject obj)
			{
				GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(false);
			};
			GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<UIView>().Hide(false);
			if (GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].activeSelf)
			{
				GlobalValues.GameValues.TimeAnimeUiview.Hide(false);
				GlobalValues.GameValues.TimeAnimeUiview.HideBehavior.OnFinished.Action = delegate(GameObject obj)
				{
					GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
				};
			}
			// A conversation still running at this point is closed and the event UI is
			// reinstalled, so the event's own conversation replaces it.
			if (DialogueManager.currentConversationState != null)
			{
				DialogueManager.ConversationController.Close();
				DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
			}
			GlobalValues.GameValues.IsInAVG = true;
			GlobalValues.GameValues.IsInSynenixTalk = false;
			if (!isContainTitleID)
			{
				DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["Common"]);
				return;
			}
			// Each AVGNotLoadInStartDataArr row names an addressable and the conversation titles
			// that need it. A row listing this title whose addressable is not yet in
			// AnimeResLoadDic is loaded now.
			bool isNeedLoad = false;
			// Fresh task lists are created before the loads start; Bootstrap polls LoadTaskList.
			GlobalValues.GameObjs.LoadTaskList = new List<AsyncOperationHandle>();
			GlobalValues.GameObjs.LoadTasHandleList = new List<AsyncOperationHandle<IList<IResourceLocation>>>();
			for (int i = 0; i < GlobalValues.GameValues.AVGNotLoadInStartDataArr.Length; i++)
			{
				if (GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AVGList.Contains(dialogueTitle) && !GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName.ToLower()))
				{
					Debug.Log(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName + " Loading");
					GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AnimeResLoadDic, GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName, false);
					isNeedLoad = true;
				}
			}
			// When loading is needed, the conversation is deferred. Right-click is disabled, the
			// loading overlay fades in, and Bootstrap runs as a coroutine on the overlay's
			// MarkToGetGroupObj component, since this class is not a component that can host
			// coroutines.
			if (isNeedLoad)
			{
				GlobalValues.GameValues.isCouldRightClick = false;
				GlobalValues.GameObjs.AllSceneLoadingPanel.SetActive(true);
				GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponentInChildren<Animator>().Play("FadeInLoadingDot");
				GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
				MarkToGetGroupObj loadingMark = GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<MarkToGetGroupObj>();
				if (loadingMark == null)
				{
					Debug.LogError("null!!!!");
				}
				// Stopping earlier coroutines on the overlay keeps a previous Bootstrap from
				// starting its own conversation as well.
				loadingMark.StopAllCoroutines();
				loadingMark.StartCoroutine(this.Bootstrap());
				// Set after the coroutine starts; Bootstrap yields on a wait before its first
				// poll, so the title is in place before loadResCompleted reads it.
				this.thisLodingAVG = GlobalValues.GameValues.ConversationTileDict[dialogueTitle];
				return;
			}
			// Without extra loads, the conversation starts immediately.
			DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[dialogueTitle]);
		};
		if (!GlobalValues.GameValues.IsConversationTest)
		{
			// The invention screen is closed and Synenix's equipment and material are reset before
			// the event covers the screen.
			if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
			{
				GlobalFuncs.ReturnMainPanel();
				GlobalFuncs.ResetSynenixEQAndMaterial();
			}
			// TYPE_USE_BEFORE_AVG maps the event's Type to a lead-in style. The matching Entry
			// state is played on the lead-in panel's Animator, and an unknown style is reported.
			Animator beforeAVGAnimator = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<Animator>();
			GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(true);
			GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<UIView>().Show(false);
			if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[(int)executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING)
			{
				beforeAVGAnimator.Play("BeforeAVG_Entry_Nothing");
			}
			else if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[(int)executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL)
			{
				beforeAVGAnimator.Play("BeforeAVG_Entry_Special");
			}
			else if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[(int)executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL)
			{
				beforeAVGAnimator.Play("BeforeAVG_Entry_Normal");
			}
			else
			{
				Debug.LogError("AVG[" + executeAVGData.ID.ToString() + "]的Type有錯,不能填:" + executeAVGData.Type.ToString());
			}
		}
		else
		{
			// Test mode skips the lead-in animation and starts the conversation immediately.
			GlobalFuncs.BeforeAVGEndHandle();
		}
		// The extra words go before the event header when isAddBefore is true and after it
		// otherwise; the result is handed to the Lua talk text.
		if (isAddBefore)
		{
			talkStr = addWords + talkStr;
		}
		else
		{
			talkStr += addWords;
		}
		MyLuaFunctions.SetTalk(talkStr);
		// Runs when the conversation ends, through the onConversationEnd listener registered
		// below.
		UnityAction<Transform> conversationEndAction = delegate(Transform tra)
		{
			// This event's ID joins any IDs already queued in resultAVGList. Each one is added to
			// the player's event history, and the queue is then replaced with an empty list.
			GlobalValues.GameValues.resultAVGList.Add(executeAVGData.ID);
			int resultAVGCount = GlobalValues.GameValues.resultAVGList.Count;
			for (int i = 0; i < resultAVGCount; i++)
			{
				UpdatePlayerAVG updatePlayerAVG = new UpdatePlayerAVG();
				updatePlayerAVG.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.resultAVGList[i], false, null);
			}
			GlobalValues.GameValues.resultAVGList = new List<int>();
			// The dialogue may end in a different event's conversation. The title of the
			// conversation holding the current entry is mapped back to its event ID through
			// ConversationTileDict, and if that ID differs from the started event, that event's
			// results are applied instead. For example, an event started as 3001 that ends in the
			// conversation listed for 3002 applies the results of 3002.
			if (isContainTitleID)
			{
				int endID = int.Parse((from x in GlobalValues.GameValues.ConversationTileDict
				where x.Value == DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title
				select x).FirstOrDefault<KeyValuePair<string, string>>().Key);
				AVGData endAVGData = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData unit) => unit.ID == endID);
				if (endID != executeAVGData.ID)
				{
					this.DealAndGetAVGResultMSG(endAVGData, false);
				}
				else
				{
					this.DealAndGetAVGResultMSG(executeAVGData, false);
				}
			}
			else
			{
				this.DealAndGetAVGResultMSG(executeAVGData, false);
			}
			// When no current event is stored, this one becomes it, so the assessment-day lookups
			// below have a value.
			if (GlobalValues.GameValues.NowExecuteAVGData == null)
			{
				GlobalValues.GameValues.NowExecuteAVGData = executeAVGData;
			}
			// Events in the day-1 list show the assessment-day group and set AssessmentDay; day-2
			// events only set it; day-3 events swap that group for the end-day group.
			if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_1_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
			{
				GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(true);
				GlobalValues.GameValues.PlayerData.AssessmentDay = GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_1;
			}
			if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_2_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
			{
				GlobalValues.GameValues.PlayerData.AssessmentDay = GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_2;
			}
			if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_3_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
			{
				GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(false);
				GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(true);
			}
			// Titles may contain '/' folders; only the last segment is compared with the ending
			// IDs.
			string conversationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
			string[] titleParts = conversationTitle.Split(new char[]
			{
				'/'
			});
			conversationTitle = titleParts[titleParts.Length - 1];
			if (GlobalValues.GAME_PARAMETER.IsPublicInSteamNextFest)
			{
				// In the Next Fest build, the game restarts after the event named by
				// STEAM_NEXT_FEST_END_AVG once turns are used up. With TURNS_MAX 30, turn 31 gives
				// 30 - 31 + 1 = 0 and triggers ReStart.
				if (conversationTitle == GlobalValues.AVG_PARAMETER.STEAM_NEXT_FEST_END_AVG.ToString() && GlobalValues.GAME_PARAMETER.TURNS_MAX - GlobalValues.GameValues.PlayerData.Turns + 1 <= 0)
				{
					GlobalFuncs.ReStart();
					return;
				}
			}
			else
			{
				// Both ending lists set isGameOver, which stops endAction below. Good endings, or
				// IsGoodEndTest, also play the ending video and unlock achievement buttons.
				if (GlobalValues.AVG_PARAMETER.END_BAD_AVG_ID_ARR.Contains(conversationTitle))
				{
					GlobalValues.GameValues.isGameOver = true;
				}
				if (GlobalValues.AVG_PARAMETER.END_GOOD_AVG_ID_ARR.Contains(conversationTitle) || GlobalValues.GameValues.IsGoodEndTest)
				{
					GlobalValues.GameValues.isGameOver = true;
					// Removing VideoEndPlay before adding it keeps exactly one subscription even
					// if this runs again.
					GlobalValues.GameValues.VideoPlayer.loopPointReached -= GlobalFuncs.VideoEndPlay;
					// After the video, the game-over flag is cleared, the player object is hidden,
					// its render texture is released and the game restarts.
					GlobalFuncs.VideoEndAction = delegate()
					{
						GlobalValues.GameValues.isGameOver = false;
						GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(false);
						GlobalValues.GameValues.VideoPlayer.targetTexture.Release();
						GlobalFuncs.ReStart();
					};
					GlobalValues.GameValues.VideoPlayer.loopPointReached += GlobalFuncs.VideoEndPlay;
					float volume = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
					GlobalValues.GameValues.VideoPlayer.SetDirectAudioVolume(0, volume);
					GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoBlock].SetActive(true);
					GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(true);
					GlobalValues.GameValues.VideoPlayerUIView.Hide(true);
					GlobalValues.GameValues.VideoPlayerUIView.Show(false);
					GlobalValues.GameValues.AchievementData.SetActiveDict["Active_Btn_Members"] = true;
					GlobalValues.GameValues.AchievementData.SetActiveDict["Active_Btn_StaffRoll"] = true;
					GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_Members].SetActive(true);
					GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_StaffRoll].SetActive(true);
					if (conversationTitle == GlobalValues.AVG_PARAMETER.OPEN_AFTER_FINISH_AVG)
					{
						GlobalValues.GameValues.AchievementData.SetActiveDict["Btn_AfterFinish"] = true;
						GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Btn_AfterFinish].GetComponent<UnityEngine.UI.Button>().interactable = true;
					}
					GlobalValues.GameValues.AchievementData.SetActiveDict["Active_Btn_AD_Link"] = true;
					GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_AD_Link].SetActive(true);
					// The clear count is incremented in both settings and achievement data, and
					// the final money is stored. Achievements are saved before the start menu
					// switches to its second start button.
					int passTime = GlobalValues.GameValues.AchievementData.PassTime;
					passTime++;
					GlobalFuncs.SetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME, passTime);
					GlobalValues.GameValues.AchievementData.PassTime = passTime;
					GlobalValues.GameValues.AchievementData.PassMoney = GlobalValues.GameValues.PlayerData.Money;
					GlobalValues.GameValues.DataManager.SaveAchievement();
					GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].SetActive(false);
					GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].SetActive(true);
				}
			}
			// A queued exploration takes over: endAction is chained in front of
			// ThisExploreEndAction instead of being invoked now, and the handler returns.
			if (GlobalValues.GameValues.IsThisAVGEndWillExplore)
			{
				GlobalValues.GameValues.IsThisAVGEndWillExplore = false;
				GlobalValues.GameValues.NowExploreID = -1;
				GlobalFuncs.OpenBefeorePanel(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel], "Normal");
				GlobalValues.GameValues.ThisExploreEndAction = (UnityAction<Transform>)Delegate.Combine(endAction, GlobalValues.GameValues.ThisExploreEndAction);
				return;
			}
			// A queued fight works the same way through ThisFightEndAction. Exploration is checked
			// first, so an event that queues both opens only the exploration here.
			if (GlobalValues.GameValues.IsThisAVGEndWillFight)
			{
				GlobalValues.GameValues.IsThisAVGEndWillFight = false;
				GlobalFuncs.OpenBefeorePanel(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel], "Normal");
				GlobalValues.GameValues.ThisFightEndAction = (UnityAction<Transform>)Delegate.Combine(endAction, GlobalValues.GameValues.ThisFightEndAction);
				return;
			}
			// After an ending, endAction is not invoked.
			if (!GlobalValues.GameValues.isGameOver)
			{
				endAction.Invoke(tra);
			}
		};
		DialogueSystemEvents dialogueSystemEvents = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
		// Removing every listener first leaves exactly one end handler, this event's, on the
		// Dialogue System events.
		dialogueSystemEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
		dialogueSystemEvents.conversationEvents.onConversationEnd.AddListener(conversationEndAction);
	}

	/// <summary>
	/// Reports whether any result string of the event has type 8, a fight. An unknown event ID, or
	/// a result type that fails to parse, counts as no fight.
	/// </summary>
	public static bool CheckAVGResultHasFight(int avgID)
	{
		bool result = false;
		AVGData avgdata = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData x) => x.ID == avgID);
		if (avgdata == null)
		{
			string errorStr = "AVGData裡沒有該ID[" + avgID.ToString() + "]";
			GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
			Debug.LogError(errorStr);
		}
		else
		{
			int i = 0;
			int count = avgdata.ResultList.Count;
			while (i < count)
			{
				string resultStr = avgdata.ResultList[i];
				int resultType = 0;
				try
				{
					resultType = int.Parse(resultStr.Split(new char[]
					{
						'^'
					})[0]);
				}
				catch (Exception ex)
				{
					string errorStr = ex.ToString() + "\nAVGData裡ID[" + avgdata.ID.ToString() + "]事件效果結果的結果種類打錯了,可能是非數字的字串或用錯符號";
					GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
					Debug.LogError(errorStr);
				}
				if (resultType == 8)
				{
					result = true;
					break;
				}
				i++;
			}
		}
		return result;
	}

	/// <summary>
	/// Runs the event stored for the outing at AdventureBtnIndex. The outing costs its
	/// NeedActionTime; a cost of 0 or less uses up the rest of the day's action slots instead.
	/// </summary>
	public void AdventureAVGExecute(StateController stateController)
	{
		GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
		GlobalFuncs.SystemMsgAddWords("目前玩家選擇了外出", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].NeedActionTime;
		if (GlobalValues.GameValues.PlayerData.LeftActionTime <= 0)
		{
			// With four action time states and ActionTimeNow 2, the cost is 4 - 2 + 1 = 3 slots.
			GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow + 1;
		}
		GlobalValues.GameValues.stateController.DealLeftTime(GlobalValues.GameValues.PlayerData.LeftActionTime);
		GlobalFuncs.SystemMsgAddWords(string.Concat(new object[]
		{
			"玩家選擇了[",
			GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].Lang_Name,
			"](會消耗",
			GlobalValues.GameValues.PlayerData.LeftActionTime,
			"點的時間)"
		}), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		// The event comes from ThisTurnAdventureAVGIDList, filled earlier by CheckAdventureAVG.
		// When no event has the stored ID, only an error is shown and nothing runs.
		GlobalValues.GameValues.NowExecuteAVGData = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData x) => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[GlobalValues.GameValues.AdventureBtnIndex]);
		if (GlobalValues.GameValues.NowExecuteAVGData == null)
		{
			string errorStr = "沒有AVG可執行,請檢查AVGData.xlsx中觸發條件為外出裡有無和外出地點ID為" + GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].ID.ToString() + "的相關觸發條件";
			Debug.LogError(errorStr);
			GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + errorStr + "\n*****Error *****</color></i> ", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			return;
		}
		// After the event, unless the game is over, the position of TimeNow in
		// ACTION_TIME_STATE_ARR selects the matching animated time state. That state is handled
		// before the screen returns to the main panel.
		this.action = delegate(Transform tra)
		{
			if (!GlobalValues.GameValues.isGameOver)
			{
				stateController.TimeStateNow = stateController.animeTimeStateArr[Array.IndexOf<int>(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
				stateController.HandleTimeEvent();
				GlobalFuncs.ReturnMainPanel();
			}
		};
		GlobalFuncs.SystemMsgAddWords("AVG ID[" + GlobalValues.GameValues.NowExecuteAVGData.ID.ToString() + "]\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		this.AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, this.action, "外出的AVG:\n", true);
	}

	/// <summary>
	/// Plays the event already stored in NowExecuteAVGData for a time-state change, then hands
	/// control back to the time flow through EndTimeStateAVG. TimeNow is 1-based, so time 1 names
	/// entry 0 of TIME_SATE_NAME_ARR.
	/// </summary>
	public void TimeStateAVGExecute(TimeStateEventFlowHandle handle, StateController this_controller)
	{
		GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
		this.action = delegate(Transform tra)
		{
			this.EndTimeStateAVG(handle, this_controller);
		};
		this.AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, this.action, string.Concat(new object[]
		{
			"時間推進的AVG-",
			GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[GlobalValues.GameValues.PlayerData.TimeNow - 1],
			":\n"
		}), true);
	}

	/// <summary>
	/// Resumes the shared time-state flow on handle once the event has ended.
	/// </summary>
	public void EndTimeStateAVG(TimeStateEventFlowHandle handle, StateController this_controller)
	{
		handle.CommonTimeStateAVGFlowHandle(this_controller);
	}

	/// <summary>
	/// Runs at the end of an action slot. Outside an outing it checks for an event: if one plays,
	/// PlayerActionFinished is built with the time-advance step once the dialogue ends, and
	/// otherwise it is built immediately. During an outing the check is skipped and time advances
	/// at once.
	/// </summary>
	public void ActionTimeEndAVGExecute(TimeStateEventFlowHandle handle, StateController this_controller)
	{
		if (GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
		{
			GlobalFuncs.SystemMsgAddWords("正在執行檢查行動最後的AVG的事件是否會發生", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			GlobalValues.GameValues.NowExecuteAVGData = CheckAndGetAVGEvent();
			if (GlobalValues.GameValues.NowExecuteAVGData != null)
			{
				GlobalFuncs.SystemMsgAddWords("行動最後的AVG事件發生ing\n[" + GlobalValues.GameValues.NowExecuteAVGData.ID.ToString() + "]", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				this.action = delegate(Transform tra)
				{
					UnityAction finishedAction = delegate()
					{
						this.endActionTimeEndAVGExecute(handle, this_controller);
					};
					// For event 10003, a tutorial is chained after the time-advance step in the
					// same delegate.
					if (GlobalValues.GameValues.NowExecuteAVGData != null && GlobalValues.GameValues.NowExecuteAVGData.ID == 10003)
					{
						UnityAction tutorialAction = delegate()
						{
							GlobalValues.GameValues.TutorialObj.Execute("1111110", true);
						};
						finishedAction = (UnityAction)Delegate.Combine(finishedAction, tutorialAction);
					}
					new PlayerActionFinished(finishedAction);
				};
				this.AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, this.action, "行動狀態完成後的AVG:\n", true);
			}
			else
			{
				GlobalFuncs.SystemMsgAddWords("行動最後的AVG事件沒有發生", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				new PlayerActionFinished(delegate()
				{
					this.endActionTimeEndAVGExecute(handle, this_controller);
				});
			}
		}
		else
		{
			GlobalFuncs.SystemMsgAddWords("因為目前是外出所以現在跳過執行檢查行動最後的AVG的事件是否會發生", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
			this.endActionTimeEndAVGExecute(handle, this_controller);
		}
	}

	/// <summary>
	/// Advances the time state and the action-slot counter by one, refreshes the player display,
	/// and hands the next time state from flowTimeStateArr, indexed by TimeNow - 1, to the
	/// controller.
	/// </summary>
	private void endActionTimeEndAVGExecute(TimeStateEventFlowHandle handle, StateController this_controller)
	{
		if (GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
		{
			GlobalValues.GameValues.PlayerData.TimeNow += 1;
			GlobalValues.GameValues.PlayerData.ActionTimeNow += 1;
			GlobalFuncs.ShowAllPlayerData();
			this_controller.TimeStateNow = this_controller.flowTimeStateArr[GlobalValues.GameValues.PlayerData.TimeNow - 1];
			this_controller.HandleTimeEvent();
		}
		else
		{
			GlobalValues.GameValues.PlayerData.TimeNow += 1;
			GlobalValues.GameValues.PlayerData.ActionTimeNow += 1;
			GlobalFuncs.ShowAllPlayerData();
			this_controller.TimeStateNow = this_controller.flowTimeStateArr[GlobalValues.GameValues.PlayerData.TimeNow - 1];
			this_controller.HandleTimeEvent();
		}
	}

	/// <summary>
	/// Recomputes, for each outing spot, which event it would run this turn, and returns whether
	/// the menu should show a tip. isJustCheck false stores the picks in
	/// ThisTurnAdventureAVGIDList; isFromPlayerData keeps a stored pick while it is still a
	/// candidate. Each spot calls CheckAndGetAVGEvent with AdventureBtnIndex and PlayerActionNow
	/// set to that spot, so outing conditions match it; the method ends by clearing
	/// PlayerActionNow.
	/// </summary>
	public static bool CheckAdventureAVG(bool isJustCheck = true, bool isFromPlayerData = false)
	{
		bool result = false;
		// The stored list is padded with -1 so it has one slot per outing in AdventureDataArr.
		if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count == 0)
		{
			for (int i = 0; i < GlobalValues.GameValues.AdventureDataArr.Length; i++)
			{
				GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Add(-1);
			}
		}
		else if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count < GlobalValues.GameValues.AdventureDataArr.Length)
		{
			for (int j = 0; j < GlobalValues.GameValues.AdventureDataArr.Length; j++)
			{
				if (j >= GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count)
				{
					GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Add(-1);
				}
			}
		}
		for (int k = 0; k < GlobalValues.GameValues.AdventureDataArr.Length; k++)
		{
			bool isOpen = false;
			// A spot is open when the player has unlocked it and, if OpenWeek is non-zero, only in
			// that week.
			if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any((int ListUnit) => ListUnit == GlobalValues.GameValues.AdventureDataArr[k].ID))
			{
				isOpen = true;
			}
			if (GlobalValues.GameValues.AdventureDataArr[k].OpenWeek != 0 && GlobalValues.GameValues.PlayerData.Week != GlobalValues.GameValues.AdventureDataArr[k].OpenWeek)
			{
				isOpen = false;
			}
			GlobalValues.GameValues.AdventureBtnIndex = k;
			GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
			AVGData adventureAVG = null;
			// A stored event that is no longer in this check's candidate list is replaced by the
			// new pick, or by -1. Each CheckAndGetAVGEvent call can also remove its pick from the
			// countdown dictionary.
			if (isFromPlayerData)
			{
				adventureAVG = Array.Find<AVGData>(GlobalValues.GameValues.AVGDataArr, (AVGData x) => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[k]);
				if (adventureAVG != null)
				{
					AVGData checkedAVG = CheckAndGetAVGEvent();
					if (!GlobalValues.GameValues.ThisCheckAVGList.Contains(adventureAVG))
					{
						adventureAVG = checkedAVG;
						if (checkedAVG != null)
						{
							GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[k] = checkedAVG.ID;
						}
						else
						{
							GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[k] = -1;
						}
					}
				}
			}
			else
			{
				adventureAVG = CheckAndGetAVGEvent();
			}
			if (adventureAVG != null)
			{
				// The tip shows only for an open spot whose event has not been seen yet and whose
				// Type is flagged in TYPE_COULD_SHOW_TIP_IN_MAIN_MENU; events for closed spots are
				// still stored.
				if (GlobalValues.AVG_PARAMETER.TYPE_COULD_SHOW_TIP_IN_MAIN_MENU[(int)adventureAVG.Type] & isOpen && !GlobalValues.GameValues.PlayerData.HasAVGList.Contains(adventureAVG.ID))
				{
					result = true;
				}
				if (!isJustCheck)
				{
					GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[k] = adventureAVG.ID;
				}
			}
			else if (!isJustCheck)
			{
				GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[k] = -1;
			}
		}
		// Exploration options get the same per-spot treatment, and PlayerActionNow is reset
		// because the loop left it set to ADVENTURE.
		ExploreHandle.CheckAdventureExplore(isJustCheck, isFromPlayerData);
		GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
		return result;
	}

	/// <summary>
	/// End callback most recently handed to AVGExecute by the execution methods; each new event
	/// overwrites it.
	/// </summary>
	private UnityAction<Transform> action;

	/// <summary>
	/// Conversation title waiting for loadResCompleted while Bootstrap loads its addressables.
	/// </summary>
	private string thisLodingAVG;
}
