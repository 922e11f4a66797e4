/*
 * Static helpers for a Unity game that read and change the scene objects held in GameObjs and the
 * run state in GameValues, and that keep player settings in PlayerPrefs. Delayed work and audio
 * fades run as coroutines on a private ForMyCoroutine component, which RunMyCoroutine and
 * PlayAudio add to a target object when it is first needed, so StopMyAllCoroutine on that object
 * cancels both pending delays and fades. Addressable assets load into caller-supplied dictionaries
 * keyed by lower-cased asset name, and later lookups such as justEquipSurface, RobotMaterial,
 * SetMarkedMaterial and GetLangText lower-case their keys to match. Most failures are reported
 * instead of thrown: SystemMsgAddWords appends them to an on-screen log when GameValues.IsLog is
 * set, and Debug.LogError writes them to the console. Reflection drives cloning, the debug data
 * panels and the value dictionary used to fill placeholders in dialogue text.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using Doozy.Engine.UI;
using System.Collections.Generic;
using UnityEngine;
using GlobalValues;
using TMPro;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using Spine.Unity;
using Spine;
using System.Linq;
using System;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.Actions;
using System.Reflection;
using SimpleJSON;
using Steamworks;
using UnityEngine.Localization;
using UnityEngine.Localization.SmartFormat;
using Doozy.Engine.Soundy;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public static class GlobalFuncs
{
    public static UnityAction TimeAnimeEndHandle;
    public static UnityAction BeforeAVGEndHandle;
    /// <summary>
    /// Rounds to value2 decimal places by scaling with 10^value2, rounding, then scaling back:
    /// (3.14159, 2) becomes 314.159, rounds to 314, and returns 3.14. Mathf.Round sends exact
    /// halves to the even neighbour, so (0.125, 2) gives 12.5, then 12, then 0.12. A negative
    /// value2 rounds to tens: (1234, -2) gives 12.34, then 12, then 1200.
    /// </summary>
    public static float ToDecimalPlace(float value1, int value2)
    {
        float tmp = Mathf.Pow(10, value2);

        return Mathf.Round(value1 * tmp) / tmp;

    }

    /// <summary>
    /// Empty host component for coroutines started by this class. Because it is private and nested,
    /// only this class can add or find it. StopAllCoroutines on it therefore leaves coroutines
    /// owned by other components on the same object running.
    /// </summary>
    class ForMyCoroutine : MyMonoBehaviour { }
    /// <summary>
    /// 讓string開頭文字大寫
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public static string FirstCharToUpper(this string input) =>
        input switch
        {
            null => throw new ArgumentNullException(nameof(input)),
            "" => throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input)),
            _ => input.First().ToString().ToUpper() + input[1..]
        };

    /// <summary>
    /// 陣列用的Find,同Array.Find(找不到時回傳default)
    /// </summary>
    public static T Find<T>(this T[] array, Predicate<T> match) => Array.Find(array, match);

    /// <summary>
    /// 尋找是否是全域變數
    /// </summary>
    /// <param name="inputStr"></param>
    /// <returns></returns>
    public static string FindGlobalValues(string inputStr)
    {
        string tmpStr = inputStr;
        string[] splitStr = inputStr.Split('.');
        // Only a dotted path of exactly the form GlobalValues.GeneralValues.<FieldName> is
        // resolved; any other input comes back unchanged. The named public field of GeneralValues
        // is read and cast to string, so that field must hold a string. For a static field
        // GetValue ignores its target argument, so the FieldInfo passed there has no effect on the
        // result.
        if (splitStr[0] == "GlobalValues" && splitStr[1] == "GeneralValues")
        {
            tmpStr = (string)typeof(GeneralValues).GetField(splitStr[2]).GetValue(typeof(GeneralValues).GetField(splitStr[2]));
        }
        return tmpStr;
    }

    #region 協程相關

    /// <summary>
    /// 開啟一個協程
    /// </summary>
    /// <param name="gameObj">掛載Gameobj</param>
    /// <param name="action">動作</param>
    /// <param name="delay">延遲時間</param>
    public static void RunMyCoroutine(GameObject gameObj, UnityAction action, float delay)
    {
        // The host component is added on first use and reused afterwards. Every delayed action for
        // this object therefore shares one component, which StopMyAllCoroutine and StopMyCoroutine
        // find again with GetComponent.
        ForMyCoroutine gameObjCoroutine = gameObj.GetComponent<ForMyCoroutine>();
        if (gameObjCoroutine == null)
        {
            gameObjCoroutine = gameObj.AddComponent<ForMyCoroutine>();
        }
        // Unity cannot start a coroutine on an inactive object, so for an inactive object the
        // action is dropped, not queued for later.
        if (gameObj.activeInHierarchy)
        {
            gameObjCoroutine.StartCoroutine(MyCoroutine(action, delay));
        }
    }

    /// <summary>
    /// 停止該物件上的所有協程
    /// </summary>
    /// <param name="gameObj"></param>
    public static void StopMyAllCoroutine(GameObject gameObj)
    {
        // Stops only coroutines hosted by this helper component. An object that never received one
        // is left untouched.
        ForMyCoroutine gameObjCoroutine = gameObj.GetComponent<ForMyCoroutine>();
        if (gameObjCoroutine != null)
        {
            gameObjCoroutine.StopAllCoroutines();
        }
    }

    /// <summary>
    /// Unity matches this overload by enumerator instance, so the caller must pass the same
    /// IEnumerator it started. The enumerators that RunMyCoroutine creates are not exposed, so this
    /// overload cannot target them.
    /// </summary>
    public static void StopMyCoroutine(GameObject gameObj, IEnumerator routine)
    {
        ForMyCoroutine gameObjCoroutine = gameObj.GetComponent<ForMyCoroutine>();
        if (gameObjCoroutine != null)
        {
            gameObjCoroutine.StopCoroutine(routine);
        }
    }
    /// <summary>
    /// Unity's string form stops only coroutines that were started on this same component through
    /// the string overload of StartCoroutine.
    /// </summary>
    public static void StopMyCoroutine(GameObject gameObj, string routine)
    {
        ForMyCoroutine gameObjCoroutine = gameObj.GetComponent<ForMyCoroutine>();
        if (gameObjCoroutine != null)
        {
            gameObjCoroutine.StopCoroutine(routine);
        }
    }

    /// <summary>
    /// 協程
    /// </summary>
    /// <param name="action">動作</param>
    /// <param name="delay">延遲時間</param>
    /// <returns></returns>
    static IEnumerator MyCoroutine(UnityAction action, float delay)
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the action back until
        // time runs again. A delay of 0 still waits until the next frame.
        yield return new WaitForSeconds(delay);
        action();
    }
    #endregion

    #region 資料相關

    /// <summary>
    ///複製資料
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="cloneObj"></param>
    /// <returns></returns>
    public static T Clone<T>(T cloneObj)
    {
        // Activator.CreateInstance needs a public parameterless constructor on T. Public
        // properties are copied first, then public fields, by reading each one from cloneObj and
        // writing it into the new instance. The copy is shallow: members of reference type end up
        // pointing at the same objects in both instances.
        T tmpValue = (T)Activator.CreateInstance(typeof(T));

        MemberInfo[] infos = cloneObj.GetType().GetProperties();
        RunAllClassVar<T>(infos, ref tmpValue, cloneObj);
        infos = cloneObj.GetType().GetFields();
        RunAllClassVar<T>(infos, ref tmpValue, cloneObj);

        return tmpValue;
    }

    /// <summary>
    /// 將clone的物件的每個欄位值複製給sourceObj
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="infoArr"></param>
    /// <param name="sourceObj"></param>
    /// <param name="cloneObj"></param>
    private static void RunAllClassVar<T>(MemberInfo[] infoArr, ref T sourceObj, T cloneObj)
    {
        // The member kind is decided from the first element alone. GetProperties and GetFields
        // each return an array of one kind, and casting the MemberInfo[] back to FieldInfo[] or
        // PropertyInfo[] succeeds because the array's runtime type is the more specific one. An
        // empty array copies nothing.
        int infoArrLength = 0;
        if (infoArr.Length > 0)
        {
            if (infoArr[0].MemberType == MemberTypes.Field)
            {
                infoArrLength = ((FieldInfo[])infoArr).Length;
            }
            else if (infoArr[0].MemberType == MemberTypes.Property)
            {
                infoArrLength = ((PropertyInfo[])infoArr).Length;
            }
            for (int i = 0; i < infoArrLength; i++)
            {
                if (infoArr[0].MemberType == MemberTypes.Field)
                {
                    // The target member is looked up again on cloneObj's type at each step, and
                    // index i must name the same member there as in infoArr. Both arrays come from
                    // the same type, which is what keeps the indices paired.
                    cloneObj.GetType().GetFields()[i].SetValue(sourceObj, ((FieldInfo[])infoArr)[i].GetValue(cloneObj));
                }
                else if (infoArr[0].MemberType == MemberTypes.Property)
                {
                    cloneObj.GetType().GetProperties()[i].SetValue(sourceObj, ((PropertyInfo[])infoArr)[i].GetValue(cloneObj));
                }
            }
        }
    }

    #endregion

    #region Addressable相關

    /// <summary>
    /// 計算Addressable載入了多少
    /// </summary>
    /// <param name="asyncOperation"></param>
    /// <returns></returns>
    public static float CalculatePercentComplete(AsyncOperationHandle asyncOperation)
    {
        // Averages PercentComplete over the handle's dependencies, not over the handle itself:
        // three dependencies at 1, 0.5 and 0 give 1.5 / 3 = 0.5. With no dependencies the float
        // division is 0/0, which yields NaN without throwing.
        List<AsyncOperationHandle> handles = new List<AsyncOperationHandle>();
        asyncOperation.GetDependencies(handles);
        float value = 0;
        foreach (var item in handles)
        {
            value += item.PercentComplete;
        }
        return value / handles.Count;
    }

    /// <summary>
    /// 讀key進來的value值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="setObj"></param>
    /// <param name="addressName"></param>
    /// <param name="isLoadStart"></param>
    public static async void LoadAddressableListRes<T>(Dictionary<string, T> setObj, string addressName, bool isLoadStart = true)
    {
        // Callers cannot await this async void method, so completion can only be observed through
        // GameObjs.LoadTaskList. With the default isLoadStart of true, a dictionary that already
        // has entries skips the load, so repeat calls do not reload a filled cache. Passing false
        // forces another load; names already present are then logged as duplicates and the first
        // asset is kept.
        if (isLoadStart == false || setObj.Count == 0)
        {
            // Completion callback. It adds each loaded asset to setObj under its lower-cased
            // object name. For sprites it also fills the album list and builds DressingBGList.
            Action<AsyncOperationHandle<IList<T>>> myAction = (obj) =>
            {
                if (obj.IsValid())
                {
                    int ListCount = obj.Result.Count;
                    List<string> GridList = new List<string>();
                    for (int i = 0; i < ListCount; i++)
                    {
                        string key = "";
                        if (typeof(T) == typeof(Sprite))
                        {
                            key = (obj.Result[i] as Sprite).name;

                            //R18的影片不會檢查,全部塞(加這個是因為圖庫那裡不能判斷被選的HCG是哪個,所以先塞個最後判斷第幾個是base)
                            if (key.Contains("HCG_") && (GameValues.AllAlbumSpineList.Contains(key) == false))
                            {
                                // The stored album entry drops the last two characters of the
                                // sprite name, so a sprite named HCG_05_1 is added as HCG_05.
                                GameValues.AllAlbumSpineList.Add(key.Substring(0, key.Length - 2));
                            }

                            // The text before the first underscore picks the group. Names starting
                            // with BG go straight into DressingBGList. The other listed prefixes
                            // are held in GridList and appended only after the sort at the end of
                            // the callback.
                            string keySplitStr = key.Split('_')[0].ToString();
                            if (new string[] { "BG", "white", "black", "solo", "red", "memory" }.Contains(keySplitStr))
                            {
                                if (keySplitStr == "BG")
                                {
                                    GameValues.DressingBGList.Add(key);
                                }
                                else
                                {
                                    GridList.Add(key);
                                }
                            }
                        }
                        else if (typeof(T) == typeof(GameObject))
                        {
                            key = (obj.Result[i] as GameObject).name;
                        }
                        else if (typeof(T) == typeof(DialogueDatabase))
                        {
                            key = (obj.Result[i] as DialogueDatabase).name;
                        }
                        else if (typeof(T) == typeof(TextTable))
                        {
                            key = (obj.Result[i] as TextTable).name;
                        }
                        else if (typeof(T) == typeof(TextAsset))
                        {
                            key = (obj.Result[i] as TextAsset).name;
                        }
                        else if (typeof(T) == typeof(AudioClip))
                        {
                            key = (obj.Result[i] as AudioClip).name;
                        }
                        else if (typeof(T) == typeof(Material))
                        {
                            key = (obj.Result[i] as Material).name;
                        }
                        else if (typeof(T) == typeof(FSM))
                        {
                            key = (obj.Result[i] as FSM).name;
                        }
                        // Keys are lower-cased so that lookups elsewhere in this class, which call
                        // ToLower() on their keys, find the entry whatever the asset's casing. On
                        // a duplicate name the entry already stored stays and the new asset is
                        // only logged.
                        if (setObj.ContainsKey(key.ToLower()))
                        {
                            Debug.Log("Type:[" + typeof(T).Name + "]" + ":Dictionary有重複的key:" + key.ToLower());
                        }
                        else
                        {
                            setObj.Add(key.ToLower(), obj.Result[i]);
                        }

                    }
                    // The sort runs before GridList is appended. Only the BG entries, including
                    // any left from earlier loads, are ordered by the default string comparison;
                    // the other prefixed names follow in load order.
                    GameValues.DressingBGList.Sort();
                    for (int i = 0; i < GridList.Count; i++)
                    {
                        GameValues.DressingBGList.Add(GridList[i]);
                    }
                }

            };

            // Resource locations are queried first, so an address with no assets is detected
            // without starting an asset load. The location handle is recorded once in
            // LoadTasHandleList, which lets ReleaseNotUseAddressableData release it later.
            AsyncOperationHandle<IList<IResourceLocation>> handle = Addressables.LoadResourceLocationsAsync(addressName);


            await handle.Task;
            if (GameObjs.LoadTasHandleList.Contains(handle) == false)
            {
                GameObjs.LoadTasHandleList.Add(handle);
            }
            if (handle.Result.Count > 0)
            {
                // For the HImage address, GameValues.IsR18 is decided by whether any location
                // exists: at least one sets it true, none sets it false.
                if (addressName == "HImage")
                {
                    GameValues.IsR18 = true;
                }
                // The asset handle is added to LoadTaskList, which AddressableLoading polls and
                // ReleaseNotUseAddressableData releases. setObj is filled only when the Completed
                // callback runs, not when this method returns.
                AsyncOperationHandle<IList<T>> addressHandle = Addressables.LoadAssetsAsync<T>(
                addressName, null);
                addressHandle.Completed += myAction;
                GameObjs.LoadTaskList.Add(addressHandle);
            }
            else
            {
                if (addressName == "HImage")
                {
                    GameValues.IsR18 = false;
                }
            }
        }
    }
    /// <summary>
    /// Coroutine that finishes once every handle in GameObjs.LoadTaskList reports IsDone, checking
    /// once per frame after a first 0.1 s wait. The list is read again on each pass, so a handle
    /// added between passes is included from the next pass on.
    /// </summary>
    public static IEnumerator AddressableLoading()
    {
        yield return new WaitForSeconds(0.1f);
        bool start = false;
        while (start == false)
        {
            bool[] IsLoadDone = new bool[GameObjs.LoadTaskList.Count];
            for (int i = 0; i < GameObjs.LoadTaskList.Count; i++)
            {
                if (i == 0)
                {
                    // LoadingPercent is the first handle's progress divided by 1.1, multiplied by
                    // the progress of each later handle. Handles at 1.0, 0.5 and 1.0 give 1/1.1 ×
                    // 0.5 × 1 ≈ 0.455. The value therefore stays below 1, and any handle still at
                    // 0 pulls it to 0.
                    GameValues.LoadingPercent = GameObjs.LoadTaskList[i].PercentComplete / 1.1f;
                }
                else
                {
                    GameValues.LoadingPercent *= GameObjs.LoadTaskList[i].PercentComplete;
                }
                if (GameObjs.LoadTaskList[i].IsDone)
                {
                    IsLoadDone[i] = true;
                }
                else
                {
                    IsLoadDone[i] = false;
                }
            }
            Debug.Log(GameValues.LoadingPercent);
            // The scan stops at the first handle that is not done. start becomes true only when
            // the last index is reached with every earlier entry done. With an empty LoadTaskList
            // the array is empty, start stays false, and the loop keeps yielding until handles
            // exist and all finish.
            for (int i = 0; i < IsLoadDone.Length; i++)
            {
                if (IsLoadDone[i] == false)
                {
                    break;
                }
                else
                {
                    if (i == IsLoadDone.Length - 1 && IsLoadDone[i] == true)
                    {
                        start = true;
                    }
                }
            }
            yield return null;
        }
    }

    #endregion

    #region 資料庫查找相關

    /// <summary>
    /// 透過ID去找特定的DataParent子類別資料
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="datasArr"></param>
    /// <returns></returns>
    public static DataParent IDFindData(int ID, DataParent[] datasArr, bool isNotFindShowError = true)
    {
        // Linear search that returns the first element whose ID matches; every element must be
        // non-null. When nothing matches it returns null and, unless isNotFindShowError is false,
        // posts a red error line through SystemMsgAddWords.
        DataParent tmpValue = null;
        int dataLength = datasArr.Length;

        for (int i = 0; i < dataLength; i++)
        {
            if (datasArr[i].ID == ID)
            {
                tmpValue = datasArr[i];
                break;
            }
        }
        if (tmpValue == null & isNotFindShowError)
        {
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n您的資料中有找不到的ID:" + ID.ToString() + "\n*****Error*****</color></i>");
        }
        return tmpValue;
    }

    //找此裝備id的部位種類
    public static GAME_PARAMETER.EquipmentType_ENUM CheckEquipmentType(int ID)
    {
        // The equipment slot comes from the second decimal digit of the ID: ID 31005 has second
        // digit 1 and maps to enum value 1. When that digit is not below the enum's member count,
        // the error is logged and the HEAD default is returned. A one-digit ID has no second
        // character and throws at the index.
        GAME_PARAMETER.EquipmentType_ENUM type = GAME_PARAMETER.EquipmentType_ENUM.HEAD;
        int enumValue = int.Parse(ID.ToString()?[1].ToString());
        if (enumValue >= System.Enum.GetNames(typeof(GAME_PARAMETER.EquipmentType_ENUM)).Length)
        {
            Debug.LogError("傳了超過該有的裝備種類數值,傳了裝備種類第2碼為:" + enumValue);
        }
        else
        {
            type = (GAME_PARAMETER.EquipmentType_ENUM)System.Enum.ToObject(typeof(GAME_PARAMETER.EquipmentType_ENUM), enumValue);
        }

        return type;
    }
    /// <summary>
    /// 按鈕行動時間防呆,防止按鈕按下超過既有行動時間
    /// </summary>
    /// <param name="costTime"></param>
    /// <param name="btnObj"></param>
    public static void CheckPlayerActionBtnExecute(int costTime, GameObject btnObj)
    {

        // Slots are counted from 1, as in RevertActionTimeImage, so the allowed total is the slot
        // count plus one. With 4 slots and ActionTimeNow 3, costTime 2 gives 5 and passes, while
        // costTime 3 gives 6, posts the warning and disables the button. This method only
        // disables; enabling the button again is left to the caller.
        if (costTime + GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
        {
            SystemMsgAddWords("<i><color='#ff0000'>*****Warnning*****\n此活動至少會消耗" + costTime.ToString() + "時間,\n所以目前時間不夠執行唷~\n*****Warnning*****</color></i>");
            btnObj.GetComponent<Button>().interactable = false;
        }
    }

    //沒有重複的角色技能清單
    public static List<int> GetNoRepeatPlayerSkillList(PlayerData playerData)
    {
        // Drops duplicates but keeps the order in which each ID first appears: [3, 1, 3, 2, 1]
        // gives [3, 1, 2]. The player's own list is not modified.
        List<int> tmpArr = new List<int>();
        int playerHasSkillListCount = playerData.HasSkillList.Count;
        for (int i = 0; i < playerHasSkillListCount; i++)
        {
            if (tmpArr.Contains(playerData.HasSkillList[i]) == false)
            {
                tmpArr.Add(playerData.HasSkillList[i]);
            }
        }
        return tmpArr;
    }

    //沒有重複的角色被動技能清單
    public static List<int> GetNoRepeatPlayePassiverSkillList(PlayerData playerData)
    {
        // Same first-occurrence de-duplication as GetNoRepeatPlayerSkillList, applied to
        // HasPassiveSkillList.
        List<int> tmpArr = new List<int>();
        int playerHasPasverSkillListCount = playerData.HasPassiveSkillList.Count;
        for (int i = 0; i < playerHasPasverSkillListCount; i++)
        {
            if (tmpArr.Contains(playerData.HasPassiveSkillList[i]) == false)
            {
                tmpArr.Add(playerData.HasPassiveSkillList[i]);
            }
        }
        return tmpArr;
    }

    #endregion

    #region 泛型相關
    /// <summary>
    /// 判斷該物件或該參數類型是否為List<T></T>
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public static bool IsList(object o)
    {
        // Only a generic List<T> passes. An array or ArrayList implements IList but fails the
        // generic check, and a subclass of List<T> fails because its generic definition is not
        // List<>.
        if (o == null) return false;
        return o is IList &&
               o.GetType().IsGenericType &&
               o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
    }
    /// <summary>
    /// 判斷該物件或該參數類型是否為Dictionary<TKey, TValue></TKey,></param>
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public static bool IsDictionary(object o)
    {
        // Same test as IsList, applied to Dictionary<TKey, TValue>. Hashtable and subclasses of
        // Dictionary fail it.
        if (o == null) return false;
        return o is IDictionary &&
               o.GetType().IsGenericType &&
               o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
    }

    #endregion

    #region Panel Action 相關

    public static void ReturnMainPanel()
    {

        // Hides the mouse tip and the hover block, then restores the action-time slots through
        // RevertActionTimeImage before any panel closes.
        GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(false);
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnHoverBlock].SetActive(false);
        RevertActionTimeImage();
        // The settings button is shown again only while isGameStart is false.
        if (GameValues.isGameStart == false)
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
        }
        // For each configured group that has any panel visible, onBtn is called on every close
        // button carrying ForDragToExecuteClicking, so closing goes through the same path as a
        // click. A group with several visible panels runs its close buttons once for each visible
        // panel.
        for (int i = 0; i < GameObjs.ReturnMainPanelValueArr.Length; i++)
        {
            for (int y = 0; y < GameObjs.ReturnMainPanelValueArr[i].ReturnMainPanelValues.MainPanelObjsArr.Length; y++)
            {
                if (GameObjs.ReturnMainPanelValueArr[i].ReturnMainPanelValues.MainPanelObjsArr[y].activeInHierarchy)
                {
                    for (int x = 0; x < GameObjs.ReturnMainPanelValueArr[i].ReturnMainPanelValues.CloseBtnObjsArr.Length; x++)
                    {
                        ForDragToExecuteClicking tmpBtn = GameObjs.ReturnMainPanelValueArr[i].ReturnMainPanelValues.CloseBtnObjsArr[x].GetComponent<ForDragToExecuteClicking>();
                        if (tmpBtn != null)
                        {
                            tmpBtn.onBtn();
                        }

                    }
                }
            }
        }
    }

    //動畫觸發要重整
    public static void ResetAllTriggers(Animator animator)
    {
        // For a trigger, GetBool reads whether it is set but not yet consumed, so only pending
        // triggers are reset. A stale trigger would otherwise fire its transition the next time a
        // matching state is reached.
        foreach (var param in animator.parameters)
        {
            //查看Trigger
            if (param.type == AnimatorControllerParameterType.Trigger)
            {
                string triggerName = param.name;
                //把true的還原成預設抽象值false
                if (animator.GetBool(triggerName))
                {
                    //把Trigger重置
                    animator.ResetTrigger(triggerName);
                }
            }
        }
    }

    /// <summary>
    /// 設定主要的訊息提示
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="text"></param>
    /// <param name="btnAction"></param>
    /// <param name="afterHideAction"></param>
    public static void MainMessage(GameObject obj, string text, UnityAction btnAction, UnityAction afterHideAction, UnityAction showAction = null)
    {
        // The text is cleared and old button listeners are removed because the same message object
        // is reused for each message. Without RemoveAllListeners, the handlers of an earlier
        // message would also run on the next click.
        obj.GetComponent<ResultMessageData>().TextResult.text = "";
        obj.SetActive(true);
        Button btn = obj.GetComponentInChildren<Button>();
        btn.onClick.RemoveAllListeners();
        UIView uiview = obj.GetComponentInChildren<UIView>();
        UITextMeshProTypeWriter typeWriter = obj.GetComponentInChildren<UITextMeshProTypeWriter>();
        typeWriter.speed = 0;
        int setSpeed = 1;
        // Every key smaller than the text length overwrites setSpeed, so the result is the value
        // of the last qualifying key in the dictionary's enumeration order. With keys 50 and 100
        // in that order, a 120-character text takes the value stored under 100. A text of 50
        // characters or fewer keeps 1.
        foreach (KeyValuePair<int, int> MsgSpeedUpPair in GlobalValues.GAME_PARAMETER.MAIN_MESSAGE_SPEED_UP_DICT)
        {
            if (text.Length > MsgSpeedUpPair.Key)
            {
                setSpeed = GlobalValues.GAME_PARAMETER.MAIN_MESSAGE_SPEED_UP_DICT[MsgSpeedUpPair.Key];
            }
        }
        typeWriter.OneTypeWords = setSpeed;
        // Runs when typing finishes. It enables the button and only then attaches the click
        // handler, so the player cannot dismiss the message before the whole text is shown.
        UnityAction continueHandle = () =>
        {
            btn.interactable = true;
            UnityAction showNextMsgHandle = () =>
            {
                btn.interactable = false;
                // An inactive view has no hide animation to wait for, so afterHideAction runs at
                // once. Otherwise it runs from the hide animation's finished callback.
                if (uiview.gameObject.activeInHierarchy)
                {
                    uiview.Hide(false);
                    // OnFinished.Action is a single assigned delegate, not an event. Each message
                    // replaces the previous callback instead of adding to it.
                    uiview.HideBehavior.OnFinished.Action = (o) =>
                    {
                        if (afterHideAction != null)
                        {
                            afterHideAction.Invoke();
                        }
                    };
                }
                else
                {
                    if (afterHideAction != null)
                    {
                        afterHideAction.Invoke();
                    }
                }
                GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
            };
            // btnAction is combined after the hide logic, so on the same click it runs once the
            // hide has started but before the hide finishes. MessageRecursive passes its
            // next-message step through this parameter.
            showNextMsgHandle += btnAction;
            btn.onClick.AddListener(showNextMsgHandle);
            GlobalFuncs.ErrorLog("message [" + text + "] addBtnListener");
            typeWriter.clearAction();
        };

        if (showAction != null)
        {
            typeWriter.AddFinishedFunc(showAction);
        }
        typeWriter.AddFinishedFunc(continueHandle);
        int CountNext = 0;
        // A hidden or hiding view is shown first, and typing starts from the
        // ShowBehavior.OnFinished callback set below. A view that is already active and enabled
        // starts typing at once.
        if (uiview.IsHidden || uiview.IsHiding)
        {
            uiview.Show(false);
        }
        else if (uiview.isActiveAndEnabled)
        {
            CountNext++;
            typeWriter.PlayText(text);
        }
        uiview.ShowBehavior.OnFinished.Action = (o) =>
        {
            typeWriter.PlayText(text);
        };
    }

    /// <summary>
    /// 讓textmesh的文字慢慢跑數字
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="goalNumber"></param>
    /// <param name="isMoney"></param>
    public static void NumberChange(GameObject obj, int goalNumber, bool isMoney = false, float speed = 0.01f, string kind = "")
    {
        // A null obj is ignored without a message, while a missing UITextMeshProNumberChange is
        // logged. kind, isMoney and Speed are set before PlayText so the new count uses them.
        if (obj != null)
        {
            UITextMeshProNumberChange tmpNumberChange = obj.GetComponent<UITextMeshProNumberChange>();
            if (tmpNumberChange == null)
            {
                Debug.LogError(obj.name + " must has <UITextMeshProNumberChange> Component");

                return;
            }
            tmpNumberChange.kind = kind;
            tmpNumberChange.isMoney = isMoney;
            tmpNumberChange.Speed = speed;
            tmpNumberChange.PlayText(goalNumber);

        }
    }

    /// <summary>
    /// 讓Slider下方白點點慢慢移動
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="goalNumber"></param>
    /// <param name="speed"></param>
    public static void MoveSliderChange(GameObject obj, int goalNumber, float speed = 0.01f)
    {
        // Unlike NumberChange, there is no null check here, so obj must be non-null. Speed is
        // assigned before SetValue so the move uses the new speed.
        MoveSliderControl tmpMoveSliderControl = obj.GetComponent<MoveSliderControl>();
        if (tmpMoveSliderControl == null)
        {
            Debug.LogError(obj.name + " must has <MoveSliderControl> Component");

            return;
        }
        tmpMoveSliderControl.Speed = speed;
        tmpMoveSliderControl.SetValue(goalNumber);
    }

    /// <summary>
    /// 檢驗打工按鈕是否能按
    /// </summary>
    public static void CheckJobBtn()
    {
        // On week 7 the job menu button is swapped for its holiday version and only the debuff
        // check below can disable job opening. On other days an empty HasJobList disables it, and
        // a debuff with ID 4 disables it on any day.
        bool checkBtnActive = true;
        if (GameValues.PlayerData.Week == 7)
        {
            SystemMsgAddWords("<color='#EC8516'>今天是星期天,所以玩家不能選擇工作</color>");
            GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtn].SetActive(false);
            GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday].SetActive(true);
        }
        else
        {
            GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtn].SetActive(true);
            GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday].SetActive(false);
            if (GameValues.PlayerData.HasJobList.Count == 0)
            {
                checkBtnActive = false;
            }
        }

        if (GameValues.PlayerData.HasDebuffList.Find(x => x.ID == 4) != null)
        {
            SystemMsgAddWords("<color='#ff0000'>機器人不穩定 所以不能工作</color>");
            checkBtnActive = false;
        }

        // The enum member's name is the key in the saved SetActiveDict, and Enum.Parse turns the
        // same name back into the member for the scene lookup. The saved flag and the button's
        // interactable state therefore always agree after this call.
        string enumStr = Enum.GetName(typeof(GameObjs.SetActivePanelObjsDict_ENUM), GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen);
        GameValues.PlayerData.SetActiveDict[enumStr] = checkBtnActive;
        GameObjs.SetActivePanelObjsDict[(GameObjs.SetActivePanelObjsDict_ENUM)Enum.Parse(typeof(GameObjs.SetActivePanelObjsDict_ENUM), enumStr)].GetComponent<Button>().interactable = checkBtnActive;

    }

    /// <summary>
    /// 取得目前播放中的動畫
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static string GetCurrentAnimeName(Animator animator, int layer = 0)
    {
        // The current state is matched against clip names, so a name is returned only when the
        // state is named exactly like one of its clips; otherwise the result is null. If several
        // clips match, the first one in animationClips wins.
        AnimatorStateInfo currentInfo = animator.GetCurrentAnimatorStateInfo(layer);
        foreach (var clip in animator.runtimeAnimatorController.animationClips)
        {
            if (currentInfo.IsName(clip.name))
            {
                return clip.name;
            }
        }
        return null;
    }
    #endregion

    #region 字相關

    /// <summary>
    /// 設定字串給文字
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="str"></param>
    /// <param name="isDialogueVar">是否是Dialogue系統變數</param>
    public static void SetText(GameObject obj, string str, bool isDialogueVar = false, bool isChangeFont = true)
    {
        if (obj == null)
        {
            Debug.LogError("在使用此字串[" + str + "]的物件是null!!!");
        }
        TextMeshProUGUI tmpText = obj.GetComponentInChildren<TextMeshProUGUI>();

        if (tmpText != null)
        {
            // Placeholders are expanded only when asked for and only when PlayerData exists,
            // because MySmartStr reads PlayerData.
            if (GameValues.PlayerData != null & isDialogueVar == true)
            {
                str = MySmartStr(str);
            }
            tmpText.text = str;
            if (isChangeFont == true)
            {
                // The base font comes from GameObjs.FontDict for the current language, which must
                // contain that language's key. A CustomFont component can then override the font,
                // material, size and character spacing per language.
                tmpText.font = GlobalValues.GameObjs.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                CustomFont setFont = obj.GetComponentInChildren<CustomFont>();
                if (setFont != null)
                {
                    if (setFont.FontDict.ContainsKey(GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) && setFont.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != null)
                    {
                        tmpText.font = setFont.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    else
                    {
                        tmpText.font = GlobalValues.GameObjs.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    // A missing or null material entry keeps the current material. Size and
                    // spacing instead fall back to the component's defaults.
                    if (setFont.FontMaterialDict.ContainsKey(GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) && setFont.FontMaterialDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != null)
                    {
                        tmpText.fontSharedMaterial = setFont.FontMaterialDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    // A size of -1 means no override for that language. Both fontSizeMax and
                    // fontSize are set, so with auto-size on the text cannot grow past the chosen
                    // size.
                    if (setFont.FontSizeDict.ContainsKey(GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) && setFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != -1)
                    {
                        tmpText.fontSizeMax = setFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        tmpText.fontSize = setFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    else
                    {
                        tmpText.fontSizeMax = setFont.DefaultFontSize;
                        tmpText.fontSize = setFont.DefaultFontSize;
                    }
                    if (setFont.FontCharSpacingDict.ContainsKey(GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)))
                    {
                        tmpText.characterSpacing = setFont.FontCharSpacingDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    else
                    {
                        tmpText.characterSpacing = setFont.DefaultFontCharSpacing;
                    }
                }
            }
        }
        else
        {
            Debug.LogError(obj.name + " has no TextMeshPro Component");
        }
    }

    /// <summary>
    /// 換掉字串裡有被[]包住的字樣
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string MySmartStr(string str)
    {
        // Builds the name-to-text dictionary for Smart.Format in three stages: DialogueVarDict
        // entries, then PlayerData's non-generic properties, then flattened job entries. Later
        // stages add a key only when it is absent, so dialogue variables win over property values
        // with the same name.
        Dictionary<string, string> tmpDict = new Dictionary<string, string>();
        //把float 轉小數點兩位去除不必要的浮點數
        foreach (KeyValuePair<string, string> pair in GameValues.PlayerData.DialogueVarDict)
        {
            string setStr = pair.Value;
            // Numbers are normalised: an integer string such as "12" stays "12". Any other number
            // is floored to two decimals, so "3.14159" becomes 3.14 and "2.999" becomes 2.99. Text
            // that does not parse as a number is kept as it is.
            if (float.TryParse(setStr, out float number))
            {
                if (int.TryParse(setStr, out int checInt))//怕有整數會有小數點所以先轉換
                {
                    setStr = checInt.ToString();
                }
                else
                {
                    setStr = (System.Math.Floor(number * 100) / 100).ToString();
                }
            }
            tmpDict.Add(pair.Key, setStr);
        }

        Dictionary<string, string> tmpDict2 = tmpDict.ToDictionary(i => i.Key, i => i.Value);
        // Each property value must be non-null, because GetType() is called on it to decide
        // between a plain value, which is added via ToString(), and the job list, which is
        // expanded below.
        Type type = GameValues.PlayerData.GetType();
        int propertyCount = type.GetProperties().Length;
        for (int i = 0; i < propertyCount; i++)
        {
            if (type.GetProperties()[i].GetValue(GameValues.PlayerData).GetType().IsGenericType == false)
            {
                if (tmpDict2.ContainsKey(type.GetProperties()[i].Name) == false)
                {
                    tmpDict2.Add(type.GetProperties()[i].Name, type.GetProperties()[i].GetValue(GameValues.PlayerData).ToString());
                }
            }
            else if (type.GetProperties()[i].GetValue(GameValues.PlayerData).GetType() == typeof(List<PlayerHasJobUnit>))
            {
                List<PlayerHasJobUnit> tmp = type.GetProperties()[i].GetValue(GameValues.PlayerData) as List<PlayerHasJobUnit>;
                Type playerHasJobUnitType = typeof(PlayerHasJobUnit);
                int playerHasJobUnitTypeProCount = playerHasJobUnitType.GetProperties().Length;
                for (int y = 0; y < tmp.Count; y++)
                {
                    for (int j = 0; j < playerHasJobUnitTypeProCount; j++)
                    {
                        // Job entries get keys of the form <PropertyName>_ID=<job ID>_<member>.
                        // For example, job 3 in a property named HasJobList gives
                        // HasJobList_ID=3_GoodTime for its GoodTime property.
                        string tmpKey = type.GetProperties()[i].Name + "_";
                        tmpKey += "ID=" + tmp[y].ID.ToString() + "_" + playerHasJobUnitType.GetProperties()[j].Name;
                        if (tmpDict2.ContainsKey(tmpKey) == false)
                        {
                            tmpDict2.Add(tmpKey, playerHasJobUnitType.GetProperties()[j].GetValue(tmp[y]).ToString());
                        }
                    }
                }
            }
        }

        return Smart.Format(str, tmpDict2);
    }

    /// <summary>
    /// 設定數字到UI上
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="number"></param>
    public static void SetMyNumber(GameObject obj, int number)
    {
        // Uses the first NumbersCtrl found on the object or its children. The bool test is Unity's
        // object check, so a destroyed component counts as missing.
        NumbersCtrl tmpNumberCtrl = obj.GetComponentInChildren<NumbersCtrl>();
        if (tmpNumberCtrl)
        {
            tmpNumberCtrl.setNumber(number);
        }
        else
        {
            Debug.LogError(obj.name + " has no NumbersCtrl Component");
        }
    }

    #endregion

    #region 行動時間相關

    /// <summary>
    /// 行動時間圖示預覽
    /// </summary>
    /// <param name="needTime"></param>
    public static void ActionTimePreview(int needTime, bool isOverNight)
    {
        // Previews the slots that an action would use, from ActionTimeNow through ActionTimeNow +
        // needTime - 1: ActionTimeNow 2 with needTime 2 lights slots 2 and 3. An overnight preview
        // starts from slot 1 instead, so ActionTimeNow 3 with needTime 2 lights slots 1 to 4.
        // Slots past ACTION_TIME_STATE_ARR.Length are skipped.
        int tmpNeedStateCount = GameValues.PlayerData.ActionTimeNow + needTime - 1;
        int tmpStateLastIndex = GameValues.PlayerData.ActionTimeNow;
        if (isOverNight)
        {
            tmpStateLastIndex = 1;
        }
        for (int i = tmpStateLastIndex; i <= tmpNeedStateCount; i++)
        {
            if (i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
            {
                if (isOverNight)
                {
                    // Each slot object is found through the enum member named ActionTime<n>, so
                    // the enum must define ActionTime1 up to the slot count, or Enum.Parse throws.
                    GameObjs.MainPanelObjsDict[(GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i.ToString())].GetComponent<Animator>().Play("LightOverNight");
                    GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].GetComponent<RectTransform>().anchoredPosition = GetMousePositionInUI();
                    GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(true);

                    GlobalFuncs.SetText(GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].GetComponent<MarkToSetTextObj>().TextMainObj, GlobalFuncs.GetLangText("ResultMessage", "Mouse_Tip_OverNight"));
                }
                else
                {
                    GameObjs.MainPanelObjsDict[(GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i.ToString())].GetComponent<Animator>().Play("LightHard");
                    GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// 行動檢視還原
    /// </summary>
    public static void RevertActionTimeImage(bool isRunningTimeState = false)
    {
        // Redraws the slots: those before the current one play Light and the rest play Normal.
        // With isRunningTimeState the current slot also counts as used, capped at the slot count
        // plus one.
        GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(false);
        int tmpNeedValue = GameValues.PlayerData.ActionTimeNow;
        if (isRunningTimeState)
        {
            tmpNeedValue = GameValues.PlayerData.ActionTimeNow + 1;
            if (tmpNeedValue >= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
            {
                tmpNeedValue = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1;
            }
        }
        for (int i = 1; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length; i++)
        {
            // With 4 slots and ActionTimeNow 2, slot 1 plays Light; in running mode slots 1 and 2
            // do. When the computed value exceeds the length of ACTION_TIME_STATE_ARR_Normal, no
            // slot plays Light: with 4 slots and ActionTimeNow 4 in running mode, all four play
            // Normal. Slots beyond that length are left unchanged.
            if (i < tmpNeedValue && tmpNeedValue <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length)
            {
                GameObjs.MainPanelObjsDict[(GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i.ToString())].GetComponent<Animator>().Play("Light");
            }

            else if (i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length)
            {
                GameObjs.MainPanelObjsDict[(GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i.ToString())].GetComponent<Animator>().Play("Normal");
            }
        }
    }
    #endregion

    #region 圖片與材質相關

    /// <summary>
    /// 更換模型圖
    /// </summary>
    /// <param name="thiseqID"></param>
    public static void EquipSurface(int thiseqID)
    {
        // Applies the new item's own parts, then adjusts for bodies listed in SPECIAL_BODY_LIST.
        // If either the new ID or the last chosen body (index 1 of EquipmentPanelLastChooseIDList)
        // is special, every Limbs_ object under EquipmentRoot is hidden.
        justEquipSurface(thiseqID);

        //姓名叫做Limbs的要特別檢查
        int equipmentRootChildCnt = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.childCount;
        for (int i = 0; i < equipmentRootChildCnt; i++)
        {
            Transform thisCheckTfm = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.GetChild(i);
            if ((GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(thiseqID) == true || GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GameValues.EquipmentPanelLastChooseIDList[1]) == true))
            {//有輪子身體
                if (thisCheckTfm.name.Split('_')[0] == "Limbs")
                {//姓名有Limbs的
                    thisCheckTfm.gameObject.SetActive(false);
                }
            }

        }


        if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(thiseqID) == false && GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GameValues.EquipmentPanelLastChooseIDList[1]) == false)
        {
            for (int i = 0; i < 3; i++)
            {
                // With no special body, the last chosen items for slots 0 to 2 are applied again,
                // skipping the slot that matches the new ID's second digit because it was just
                // applied. New ID 21003 has digit 1, so slots 0 and 2 are reapplied.
                if (i.ToString() != thiseqID.ToString().Substring(1, 1))
                {
                    justEquipSurface(GameValues.EquipmentPanelLastChooseIDList[i]);
                }
            }
        }

    }

    /// <summary>
    /// 檢查是否檢查到有錯誤章節主題，有則換上該影子(已換好上圖可用)
    /// </summary>
    /// <param name="nowBodyEq"></param>
    public static void CheckEquipBug(int nowBodyEq, int defaultHead = 0, int defaultBody = 0, int defaultLimbs = 0)
    {
        // A zero argument means the item currently worn in that slot. The first EquipBugDataArr
        // entry whose range Min ≤ Bugs < Max is used: with ranges [0,10) and [10,20), Bugs 10
        // selects the second.
        bool isBug = false;
        if (defaultHead == 0)
        {
            defaultHead = GameValues.PlayerData.EquipNowList[0];
        }
        if (defaultBody == 0)
        {
            defaultBody = GameValues.PlayerData.EquipNowList[1];
        }
        if (defaultLimbs == 0)
        {
            defaultLimbs = GameValues.PlayerData.EquipNowList[2];
        }
        for (int i = 0; i < GameValues.EquipBugDataArr.Length; i++)
        {
            // The matching entry restores its listed slots to their defaults and then applies its
            // own FileNameList parts on top. The loop stops after the first match.
            if ((GameValues.PlayerData.Bugs < GameValues.EquipBugDataArr[i].Max) && (GameValues.PlayerData.Bugs >= GameValues.EquipBugDataArr[i].Min))
            {
                if (GameValues.EquipBugDataArr[i].RestorePartList.Contains(0))
                {
                    justEquipSurface(defaultHead);
                }
                if (GameValues.EquipBugDataArr[i].RestorePartList.Contains(1))
                {
                    justEquipSurface(defaultBody);

                }
                // The limbs slot (2) is not restored for a special body. For the same reason,
                // FileNameList IDs whose second digit is 2 are skipped when the body is special.
                if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(nowBodyEq) == false && GameValues.EquipBugDataArr[i].RestorePartList.Contains(2))
                {//這個部位不是輪子身體
                    justEquipSurface(defaultLimbs);

                }
                for (int y = 0; y < GameValues.EquipBugDataArr[i].FileNameList.Count; y++)
                {

                    if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(nowBodyEq) == true)
                    {
                        if (GameValues.EquipBugDataArr[i].FileNameList[y].ToString().Substring(1, 1) != "2")
                        {//這個部位不是輪子身體
                            justEquipSurface(GameValues.EquipBugDataArr[i].FileNameList[y]);
                        }
                    }
                    else
                    {
                        justEquipSurface(GameValues.EquipBugDataArr[i].FileNameList[y]);
                    }

                }
                isBug = true;
                break;
            }
        }

        // With no matching range and all three worn slots filled, the defaults are applied limbs
        // first, then head, then body. After that, every Face or Effect_ object under
        // EquipmentRoot has its children destroyed.
        if (isBug == false && GameValues.PlayerData.EquipNowList[0] != 0 && GameValues.PlayerData.EquipNowList[1] != 0 && GameValues.PlayerData.EquipNowList[2] != 0)
        {//沒有進入錯誤章節
         //頭部,身體,輪子上該圖


            if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(nowBodyEq) == false)
            {
                justEquipSurface(defaultLimbs);
            }
            justEquipSurface(defaultHead);
            justEquipSurface(defaultBody);
            int rootCnt = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.childCount;
            for (int i = 0; i < rootCnt; i++)
            {//其他部位的都要獨立檢查,這些要卸除
                Transform thisEq = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.GetChild(i);
                if (thisEq.name.Contains("Face") || thisEq.name.Contains("Effect_"))
                {

                    DestroyChildren(thisEq);
                }
            }
        }
    }

    /// <summary>
    /// 更換素體圖
    /// </summary>
    /// <param name="thiseqID"></param>
    private static void justEquipSurface(int thiseqID)
    {
        // Copies one equipment prefab's parts onto the live robot. The slot prefix comes from the
        // ID's second digit: 0 Head, 1 Body, 2 Limbs, 3 Face, 4 Effect, and any other digit keeps
        // Head. The prefab is looked up in EquipmentResLoadDic by the ID's text; a missing prefab
        // is logged and nothing changes.
        if (GameObjs.EquipmentResLoadDic.ContainsKey(thiseqID.ToString().ToLower()) == false)
        {
            Debug.LogError("Equipment Addressable沒有該裝備prefab:[" + thiseqID.ToString() + "]");
            return;
        }
        Transform eqTra = GameObjs.EquipmentResLoadDic[thiseqID.ToString().ToLower()].transform;
        int cnt = eqTra.childCount;
        string checkPartStr = thiseqID.ToString().Substring(1, 1);
        string checkSplitStr = "Head";
        if (checkPartStr == "0")
        {
            checkSplitStr = "Head";
        }
        else if (checkPartStr == "1")
        {
            checkSplitStr = "Body";
        }
        else if (checkPartStr == "2")
        {
            checkSplitStr = "Limbs";
        }
        else if (checkPartStr == "3")
        {
            checkSplitStr = "Face";
        }
        else if (checkPartStr == "4")
        {
            checkSplitStr = "Effect";
        }
        for (int i = 0; i < cnt; i++)
        {
            Transform thisEqTra = eqTra.GetChild(i);
            string thisEqTraName = thisEqTra.name;
            string[] splitStr = thisEqTraName.Split('_');
            // Live parts are matched by exact name under EquipmentRoot. A prefab child that has no
            // counterpart there, or whose prefix is not the slot's, is ignored; nothing new is
            // added.
            Transform nowRobotTra = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.Find(thisEqTraName);
            if (nowRobotTra != null && splitStr[0] == checkSplitStr)
            {

                if (thisEqTra.childCount == 0)
                {
                    nowRobotTra.gameObject.SetActive(false);
                }
                else
                {
                    // Destroy is deferred to the end of the frame, so the old object still holds
                    // its sibling position while the clone is placed. The clone is parented
                    // without keeping world position and moved to the saved index, so sibling draw
                    // order is kept. Its name loses the "(Clone)" suffix so later Find calls by
                    // name still match.
                    int index = nowRobotTra.GetSiblingIndex();
                    GameObject.Destroy(nowRobotTra.gameObject);
                    GameObject tmpEqGameObj = GameObject.Instantiate(thisEqTra.gameObject);
                    tmpEqGameObj.transform.SetParent(GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform, false);
                    tmpEqGameObj.name = tmpEqGameObj.name.Substring(0, tmpEqGameObj.name.Length - "(Clone)".Length);
                    tmpEqGameObj.transform.SetSiblingIndex(index);
                }
            }
        }
    }
    /// <summary>
    /// 更改對話系統裡角色的顯示名稱
    /// </summary>
    /// <param name="actorName"></param>
    /// <param name="newDisplayName"></param>
    public static void ChangeActorName(string actorName, string newDisplayName)
    {
        // Writes the new name into the Dialogue System's Lua actor table, which later
        // conversations read. It also updates the cached CharacterInfo of an active conversation,
        // so the open conversation shows the new name at once.
        if (DialogueDebug.LogInfo) Debug.Log("Dialogue System: Changing " + actorName + "'s Display Name to " + newDisplayName);
        DialogueLua.SetActorField(actorName, DialogueSystemFields.DisplayName, newDisplayName);
        if (DialogueManager.IsConversationActive)
        {
            var actor = DialogueManager.MasterDatabase.GetActor(actorName);
            if (actor != null)
            {
                var info = DialogueManager.ConversationModel.GetCharacterInfo(actor.id);
                if (info != null) info.Name = newDisplayName;
            }
        }
    }

    public static void SetDatabaseVoiceVolume(float volume)
    {
        // A linear volume is converted to decibels with 20·log10(v): 1 gives 0 dB, 0.5 about -6.02
        // dB and 0.1 gives -20 dB. A volume of 0 maps to -144 dB instead of log10(0), which is
        // minus infinity. Min and max are set equal, so the sound has no random volume variation.
        for (int i = 0; i < SoundySettings.Database.SoundDatabases.Count; i++)
        {
            for (int y = 0; y < SoundySettings.Database.SoundDatabases[i].SoundNames.Count; y++)
            {
                // Only the two voice databases are changed. The name check sits inside the sound
                // loop, so other databases are still iterated but left as they are.
                if (SoundySettings.Database.SoundDatabases[i].name == "SoundDatabase_MainVoice" || SoundySettings.Database.SoundDatabases[i].name == "SoundDatabase_SubVoice")
                {
                    SoundGroupData tmpGroupData = SoundySettings.Database.SoundDatabases[i].GetData(SoundySettings.Database.SoundDatabases[i].SoundNames[y]);
                    if (tmpGroupData.HasSound == true)
                    {

                        for (int j = 0; j < tmpGroupData.Sounds.Count; j++)
                        {
                            float setDB = 0;
                            if (volume != 0)
                            {
                                setDB = 20f * Mathf.Log10(volume);
                            }
                            else
                            {
                                setDB = -144f;
                            }
                            tmpGroupData.Volume.MinValue = setDB;
                            tmpGroupData.Volume.MaxValue = setDB;
                        }
                    }
                }
            }
        }
    }
    public static void SetDatabaseSoundsVolume(float volume)
    {
        for (int i = 0; i < SoundySettings.Database.SoundDatabases.Count; i++)
        {
            for (int y = 0; y < SoundySettings.Database.SoundDatabases[i].SoundNames.Count; y++)
            {
                // Every database except BGM and the two voice databases is treated as sound
                // effects and gets this volume.
                if (SoundySettings.Database.SoundDatabases[i].name != "SoundDatabase_BGM" && SoundySettings.Database.SoundDatabases[i].name != "SoundDatabase_MainVoice" && SoundySettings.Database.SoundDatabases[i].name != "SoundDatabase_SubVoice")
                {//不等於
                    SoundGroupData tmpGroupData = SoundySettings.Database.SoundDatabases[i].GetData(SoundySettings.Database.SoundDatabases[i].SoundNames[y]);
                    if (tmpGroupData.HasSound == true)
                    {
                        for (int j = 0; j < tmpGroupData.Sounds.Count; j++)
                        {
                            float setDB = 0;
                            if (volume != 0)
                            {
                                setDB = 20f * Mathf.Log10(volume);
                            }
                            else
                            {
                                setDB = -144f;
                            }
                            tmpGroupData.Volume.MinValue = setDB;
                            tmpGroupData.Volume.MaxValue = setDB;
                        }
                    }
                }
            }
        }
    }
    public static void SetDatabaseBGMsVolume(float volume)
    {
        for (int i = 0; i < SoundySettings.Database.SoundDatabases.Count; i++)
        {
            for (int y = 0; y < SoundySettings.Database.SoundDatabases[i].SoundNames.Count; y++)
            {
                // Only the BGM database gets this volume, in decibels as in
                // SetDatabaseVoiceVolume.
                if (SoundySettings.Database.SoundDatabases[i].name == "SoundDatabase_BGM")
                {
                    SoundGroupData tmpGroupData = SoundySettings.Database.SoundDatabases[i].GetData(SoundySettings.Database.SoundDatabases[i].SoundNames[y]);
                    if (tmpGroupData.HasSound == true)
                    {
                        for (int j = 0; j < tmpGroupData.Sounds.Count; j++)
                        {
                            float setDB = 0;
                            if (volume != 0)
                            {
                                setDB = 20f * Mathf.Log10(volume);
                            }
                            else
                            {
                                setDB = -144f;
                            }
                            tmpGroupData.Volume.MinValue = setDB;
                            tmpGroupData.Volume.MaxValue = setDB;
                        }
                    }
                }
            }
        }

    }
    public static void SetNowBGMVolume(float volume)
    {
        // The playing BGM's AudioSource takes the linear value directly, while the database
        // entries store the decibel form for later plays. Before the game starts, the title
        // video's first audio track is set to the same level.
        if (GameObjs.AudioBGMCtrl != null)
        {
            GameObjs.AudioBGMCtrl.AudioSource.volume = volume;
        }
        SetDatabaseBGMsVolume(volume);
        if (GameValues.isGameStart == false)
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponent<VideoPlayer>().SetDirectAudioVolume(0, volume);
        }
    }

    /// <summary>
    /// 存設定值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="enumType"></param>
    /// <param name="setValue"></param>
    public static void SetSettingValue<T>(SETTING_PARAMETER.GET_VALUE_ENUM enumType, T setValue)
    {
        // Dispatches on the runtime type of setValue and stores it under the enum member's name,
        // which matches the literal keys GetSettingValue reads. Types other than float, string and
        // int are ignored, and a null setValue throws at GetType().
        if (setValue.GetType() == typeof(float))
        {
            PlayerPrefs.SetFloat(Enum.GetName(typeof(SETTING_PARAMETER.GET_VALUE_ENUM), enumType), (float)Convert.ChangeType(setValue, typeof(float)));
        }
        else if (setValue.GetType() == typeof(string))
        {
            string tmpStr = (string)Convert.ChangeType(setValue, typeof(string));
            PlayerPrefs.SetString(Enum.GetName(typeof(SETTING_PARAMETER.GET_VALUE_ENUM), enumType), tmpStr);
            // Saving LANGUAGE also switches the Dialogue System's language right away.
            if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
            {
                DialogueManager.SetLanguage(tmpStr);
            }
        }
        else if (setValue.GetType() == typeof(int))
        {
            PlayerPrefs.SetInt(Enum.GetName(typeof(SETTING_PARAMETER.GET_VALUE_ENUM), enumType), (int)Convert.ChangeType(setValue, typeof(int)));
        }
    }
    /// <summary>
    /// 取得預設語言類別
    /// </summary>
    /// <returns></returns>
    public static string GetDefaultLanguage()
    {
        // Maps the system language to LanguageTypeArr: Traditional Chinese gives index 0,
        // Simplified Chinese 1, Japanese 3 and any other language 2. The array therefore needs at
        // least four entries.
        string setStr = SETTING_PARAMETER.LanguageTypeArr[0];
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            setStr = SETTING_PARAMETER.LanguageTypeArr[0];
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            setStr = SETTING_PARAMETER.LanguageTypeArr[1];
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            setStr = SETTING_PARAMETER.LanguageTypeArr[3];
        }
        else
        {
            setStr = SETTING_PARAMETER.LanguageTypeArr[2];
        }
        return setStr;
    }
    /// <summary>
    /// 取得設定值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="enumType"></param>
    /// <returns></returns>
    public static T GetSettingValue<T>(SETTING_PARAMETER.GET_VALUE_ENUM enumType)
    {
        // Each setting falls back to its SETTING_PARAMETER default when PlayerPrefs has no key.
        // TALK_CPS takes element 1 of DEFAULT_TALK_SPEED_RANGE_ARR as its default.
        object getValue = null;
        if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
        {
            if (PlayerPrefs.HasKey("LANGUAGE"))
            {
                getValue = PlayerPrefs.GetString("LANGUAGE");

            }
            else
            {
                getValue = GetDefaultLanguage();
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA)
        {
            if (PlayerPrefs.HasKey("TALK_FRAME_ALPHA"))
            {
                getValue = PlayerPrefs.GetFloat("TALK_FRAME_ALPHA");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED)
        {
            if (PlayerPrefs.HasKey("TALK_SPEED"))
            {
                getValue = PlayerPrefs.GetFloat("TALK_SPEED");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_TALK_SPEED;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS)
        {
            if (PlayerPrefs.HasKey("TALK_CPS"))
            {
                getValue = PlayerPrefs.GetFloat("TALK_CPS");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1];
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL)
        {
            if (PlayerPrefs.HasKey("VOLUME_ALL"))
            {
                getValue = PlayerPrefs.GetFloat("VOLUME_ALL");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_VOLUME_ALL;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM)
        {
            if (PlayerPrefs.HasKey("VOLUME_BGM"))
            {
                getValue = PlayerPrefs.GetFloat("VOLUME_BGM");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_VOLUME_BGM;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND)
        {
            if (PlayerPrefs.HasKey("VOLUME_SOUND"))
            {
                getValue = PlayerPrefs.GetFloat("VOLUME_SOUND");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_VOLUME_SOUND;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE)
        {
            if (PlayerPrefs.HasKey("VOLUME_VOICE"))
            {
                getValue = PlayerPrefs.GetFloat("VOLUME_VOICE");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_VOLUME_VOICE;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX)
        {
            if (PlayerPrefs.HasKey("RESOLUTION_INDEX"))
            {
                getValue = PlayerPrefs.GetInt("RESOLUTION_INDEX");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX;
            }
        }
        else if (enumType == SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED)
        {
            if (PlayerPrefs.HasKey("AUTO_WAIT_SPEED"))
            {
                getValue = PlayerPrefs.GetFloat("AUTO_WAIT_SPEED");
            }
            else
            {
                getValue = SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED;
            }
        }

        // Convert.ChangeType turns the stored value into T, so a float setting read as string
        // yields its text form. An enum value not handled above leaves null, which becomes null
        // for a reference type and throws for a value type.
        return (T)Convert.ChangeType(getValue, typeof(T));
    }

    /// <summary>
    /// 播放Music
    /// </summary>
    /// <param name="Name"></param>
    public static void PlayAudio(string kind, string AudioName, bool IsSetFade = false, float fadeInThisDuration = 0.5f, float fadeOutLastDuration = 0.5f)
    {
        // The database is looked up by the asset name SoundDatabase_<kind>. A missing database or
        // sound is logged and nothing plays.
        SoundDatabase tmpDatabase = SoundySettings.Database.SoundDatabases.Find(x => x.name == "SoundDatabase_" + kind);
        // Non-BGM sounds play without fades unless IsSetFade is true. BGM always uses the
        // durations given.
        if (kind.ToLower() != "bgm" && IsSetFade == false)
        {
            fadeInThisDuration = 0;
        }
        if (kind.ToLower() != "bgm" && IsSetFade == false)
        {
            fadeOutLastDuration = 0;
        }
        if (tmpDatabase == null)
        {
            Debug.LogError("Soundy has no this database:[" + kind + "]");
            return;
        }
        if (tmpDatabase.GetData(AudioName) == null)
        {
            Debug.LogError("Soundy database[" + kind + "]has no this Audio:[" + AudioName + "]");
            return;
        }
        // Starts the new sound. For BGM the new controller becomes GameObjs.AudioBGMCtrl, and any
        // coroutine still running on the audio object, such as an earlier fade, is stopped so two
        // fades cannot change the volume at the same time.
        UnityAction action = () =>
        {
            if (fadeInThisDuration > 0)
            {
                ForMyCoroutine tmpForMyCoroutine = GlobalValues.AudioValues.AudioPlayerObj.GetComponent<ForMyCoroutine>();
                if (tmpForMyCoroutine == null)
                {
                    tmpForMyCoroutine = GlobalValues.AudioValues.AudioPlayerObj.AddComponent<ForMyCoroutine>();
                }
                SoundyController soundController = SoundyManager.Play(kind, AudioName);
                if (kind.ToLower() == "bgm")
                {
                    GameObjs.AudioBGMCtrl = soundController;
                    StopMyAllCoroutine(GlobalValues.AudioValues.AudioPlayerObj);
                }
                tmpForMyCoroutine.StartCoroutine(MusicFadeIn(kind, soundController, fadeInThisDuration));
            }
            else
            {
                SoundyController soundController = SoundyManager.Play(kind, AudioName);
                if (kind.ToLower() == "bgm")
                {
                    StopMyAllCoroutine(GlobalValues.AudioValues.AudioPlayerObj);
                    GameObjs.AudioBGMCtrl = soundController;
                    GameObjs.AudioBGMCtrl.Play();
                }
            }
        };
        // When BGM is already playing, it is faded out first and the new track starts from
        // MusicFadeOut's callback; with no fade-out it is stopped and replaced at once. PlayAudio
        // does not stop any non-BGM sound that is already playing.
        if (kind.ToLower() == "bgm" && GameObjs.AudioBGMCtrl != null)
        {
            if (fadeOutLastDuration > 0)
            {
                ForMyCoroutine tmpForMyCoroutine = GlobalValues.AudioValues.AudioPlayerObj.GetComponent<ForMyCoroutine>();
                if (tmpForMyCoroutine == null)
                {
                    tmpForMyCoroutine = GlobalValues.AudioValues.AudioPlayerObj.AddComponent<ForMyCoroutine>();
                }
                StopMyAllCoroutine(GlobalValues.AudioValues.AudioPlayerObj);
                tmpForMyCoroutine.StartCoroutine(MusicFadeOut(GameObjs.AudioBGMCtrl,
                                                        fadeOutLastDuration,
                                                        action
                                                        ));
            }
            else
            {
                StopMyAllCoroutine(GlobalValues.AudioValues.AudioPlayerObj);
                GameObjs.AudioBGMCtrl.Stop();
                action();
            }
        }
        else
        {
            action();
        }
    }

    static IEnumerator MusicFadeOut(SoundyController controller, float MusicFadeDuration, UnityAction playAction)
    {
        // Linear fade from the current volume down to 0, driven by Time.deltaTime, so the fade
        // does not advance while timeScale is 0. Over 0.5 s from volume 0.8, the volume is about
        // 0.4 at 0.25 s. The source is stopped and left at volume 0 before playAction runs.
        float initialVolume = controller.AudioSource.volume;

        for (float playTime = 0; playTime < MusicFadeDuration; playTime += Time.deltaTime)
        {
            float fadeAlpha = Mathf.Clamp01(1f - playTime / MusicFadeDuration);
            controller.AudioSource.volume = initialVolume * fadeAlpha;
            yield return null;
        }
        controller.Stop();
        controller.AudioSource.volume = 0;
        playAction();
    }

    static IEnumerator MusicFadeIn(string kind, SoundyController controller, float MusicFadeDuration)
    {
        // The target is master volume times the BGM or sound-effect volume: VOLUME_ALL 0.8 and
        // VOLUME_BGM 0.5 fade from 0 up to 0.4. The loop ends just short of full, so the target is
        // set exactly afterwards.
        float KindTypeVolume = GetSettingValue<float>(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM);
        if (kind.ToLower() != "bgm")
        {
            KindTypeVolume = GetSettingValue<float>(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND);
        }
        float initialVolume = GetSettingValue<float>(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL) * KindTypeVolume;
        controller.AudioSource.volume = 0;
        for (float playTime = 0; playTime < MusicFadeDuration; playTime += Time.deltaTime)
        {
            float fadeAlpha = Mathf.Clamp01(playTime / MusicFadeDuration);
            controller.AudioSource.volume = initialVolume * fadeAlpha;
            yield return null;

        }
        controller.AudioSource.volume = initialVolume;
    }
    #endregion

    #region 劇情互動相關

    /// <summary>
    /// 檢查觸發條件有沒有滿足
    /// </summary>
    /// <param name="playerHasIDList"></param>
    /// <param name="conditionStr"></param>
    /// <param name="DattaExcellName"></param>
    /// <param name="ID"></param>
    /// <param name="conditionType"></param>
    /// <returns></returns>
    public static bool CheckMyAndOrCondition(List<int> playerHasIDList, string conditionStr, string DattaExcellName, int ID, string conditionType)
    {
        // conditionStr is an AND of OR groups: '&' splits the groups, and 'or' in any case
        // separates the IDs inside a group. The result is true only if every group has at least
        // one ID in playerHasIDList: "1or2&5" is true for [2, 5] and false for [1].
        bool returnBool = true;
        string[] pickEven = conditionStr.Split('&');
        int prequestConditionArrCnt = pickEven.Length;
        for (int x = 0; x < prequestConditionArrCnt; x++)
        {
            int[] checkArr = null;
            try
            {
                // A group that fails to parse is reported and treated as empty, and an empty group
                // never sets the result to false. Surrounding spaces are accepted by int.Parse,
                // but an empty part is not, so an empty conditionStr ends up true.
                checkArr = Regex.Split(pickEven[x], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                checkArr = new int[0];
                string tmpMsg = e.ToString() + "\n格式有誤，請檢查" + DattaExcellName + ",ID為[" + ID.ToString() + "]的觸發條件裡種類為[" + conditionType + "]的是否參數有打錯[非中文字或多打&與or]";
                SystemMsgAddWords(tmpMsg, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }

            int lineCnt = checkArr.Length;
            for (int y = 0; y < lineCnt; y++)
            {

                if (playerHasIDList.Contains(checkArr[y]))
                {
                    break;
                }
                if (y == lineCnt - 1)
                {
                    returnBool = false;
                }
            }
        }
        return returnBool;
    }

    #endregion

    #region 游戲劇情相關

    /// <summary>
    /// 取得有新任務,做後續須事情
    /// </summary>
    /// <param name="newAVGID"></param>
    public static void NewQuest(int newAVGID)
    {
        // Collects every quest tied to this AVG ID. Each one's ID is written into HasQuestList at
        // index Type - 1, and its new-quest marker and the red dot are switched on.
        List<QuestData> questDataList = new List<QuestData>();
        for (int i = 0; i < GameValues.QuestDataArr.Length; i++)
        {
            if (newAVGID == GameValues.QuestDataArr[i].AVGID)
            {
                questDataList.Add(GameValues.QuestDataArr[i]);
            }
        }
        for (int i = 0; i < questDataList.Count; i++)
        {
            // Count >= Type guards the index Type - 1, so a quest whose Type is beyond the list
            // length is skipped.
            if (questDataList[i] != null && GameValues.PlayerData.HasQuestList.Count >= questDataList[i].Type)
            {
                int hasID = 0;
                for (int x = 0; x < GameValues.QuestDataArr.Length; x++)
                {
                    if (GameValues.QuestDataArr[x].Type == questDataList[i].Type)
                    {
                        hasID = GameValues.QuestDataArr[x].ID;
                    }
                }

                // hasID ends as the ID of the last quest in QuestDataArr with the same Type. If
                // the player already holds that ID in the slot, break ends the whole loop, so any
                // remaining quests for this AVG are not processed.
                if (GameValues.PlayerData.HasQuestList[questDataList[i].Type - 1] == hasID)
                {
                    break;
                }

                GameValues.PlayerData.HasQuestList[questDataList[i].Type - 1] = questDataList[i].ID;

                // 為了做有新任務紅點
                GameValues.PlayerData.HasQuestNewTipList[questDataList[i].Type - 1] = 1;
                GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(true);
                GameValues.DayQuestIDUnlockList.Add(questDataList[i].ID);
            }
        }
    }

    /// <summary>
    /// 讓機體換材質
    /// </summary>
    /// <param name="name">該Material物件的名稱</param>
    /// <param name="kind"></param>
    public static void RobotMaterial(string name, string kind = "")
    {
        // Sets the material of every Image under the robot. The literal text "null" clears it, an
        // empty kind applies the named material everywhere, and otherwise only Images whose
        // parent's name contains kind change. The material must be in MaterialResLoadDic under its
        // lower-cased name.
        Image[] allRobotImages = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.Robot].GetComponentsInChildren<
            Image
            >();
        for (int i = 0; i < allRobotImages.Length; i++)
        {
            if (name == "null")//取消換材質
            {
                allRobotImages[i].material = null;
            }
            else if (kind == "")
            {
                allRobotImages[i].material = GameObjs.MaterialResLoadDic[name.ToLower()];
            }
            else if (allRobotImages[i].transform.parent.name.Contains(kind))
            {
                allRobotImages[i].material = GameObjs.MaterialResLoadDic[name.ToLower()];
            }
        }
    }

    /// <summary>
    /// 取得裝備的屬性數值最高的字串
    /// </summary>
    /// <param name="eq"></param>
    /// <returns></returns>
    public static string GetEqAttrMaxStr(EquipmentData eq)
    {
        Dictionary<string, int> dict = new Dictionary<string, int>();
        dict.Add("Strength", eq.Strength);
        dict.Add("Drive", eq.Drive);
        dict.Add("Calculation", eq.Calculation);
        dict.Add("Performance", eq.Performance);
        // On equal values the later pair wins, so with Strength 5 and Performance 5 as the
        // highest, the result is "Performance".
        return dict.Aggregate((x, y) => x.Value > y.Value ? x : y).Key;
    }

    #endregion

    #region 遊戲初始相關

    /// <summary>
    /// 檢查開著的視窗,存在的話就關閉它
    /// </summary>
    public static void CheckToCloseWithReStasrt()
    {
        // Each open description panel is hidden with instant set to true, so no hide animation is
        // still running while ReStart resets the UI.
        if (GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].activeInHierarchy)
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<UIView>()
                .Hide(true);
        }
        if (GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy)
        {
            GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>()
                .Hide(true);
        }
        if (GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy)
        {
            GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>()
                .Hide(true);
        }
    }

    /// <summary>
    /// 重置Ai no的換材質和換圖
    /// </summary>
    public static void ResetSynenixEQAndMaterial()
    {
        // For each slot, the last chosen ID is reset to what is worn and the worn item is applied.
        // CheckEquipBug runs once per slot inside the loop, using the worn body and zero defaults,
        // which mean worn items. Finally every robot material override is cleared.
        int enumCnt = Enum.GetNames(typeof(GAME_PARAMETER.EquipmentType_ENUM)).Length;
        for (int i = 0; i < enumCnt; i++)
        {
            GameValues.EquipmentPanelLastChooseIDList[i] = GameValues.PlayerData.EquipNowList[i]; //將目前穿的裝備預設為上一次有選到的即時換圖
            EquipSurface(GameValues.PlayerData.EquipNowList[i]);


            CheckEquipBug(GameValues.PlayerData.EquipNowList[1], 0, 0, 0);
        }
        RobotMaterial("null");
    }

    /// <summary>
    /// 重置遊戲
    /// </summary>
    public static void ReStart()
    {
        // Returns to the start menu from any game state, clearing pending fight and explore end
        // callbacks so they cannot fire after the restart.
        GameValues.IsAVGSetting = false;
        GameValues.isGameStart = true;
        GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(false);
        CheckToCloseWithReStasrt();
        // timeScale is restored early so fades and scaled-time coroutines started during the reset
        // can progress. It is set to 1 again at the end.
        Time.timeScale = 1;
        //點了重新開始進入初始要終止的
        if (GameValues.ThisFightEndAction != null)
        {
            GameValues.ThisFightEndAction = null;
        }
        if (GameValues.ThisExploreEndAction != null)
        {
            GameValues.ThisExploreEndAction = null;
        }

        if (DialogueManager.currentConversationState != null)
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].GetComponentInChildren<Toggle>().isOn = false;
            // The conversation-end listeners are removed before Close, so closing the conversation
            // does not invoke the handlers registered for a normal ending.
            GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
            DialogueManager.ConversationController.Close();
        }
        if (GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Panel_Log].activeInHierarchy)
        {
            GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Panel_Log].SetActive(false);
        }
        PlayAudio("BGM", GAME_PARAMETER.BGM_START_MENU);
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().isOn = false;
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);

        ReturnMainPanel();

        GameValues.isCouldRightClick = true;

        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuPanelLoadGroup].SetActive(false);
        UIView startMenuView = GameObjs.StartMenuObj.GetComponent<UIView>();
        // The video block is hidden only after the start menu's show animation has finished.
        startMenuView.ShowBehavior.OnFinished.Action = (o) =>
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.VideoBlock].SetActive(false);
        };
        startMenuView.Show(false);
        GameValues.IsAutoPlay = false;
        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GameValues.IsAutoPlay;
        RobotMaterial("null");
        GameValues.PlayerData.HasAVGList = new List<int>();
        StartMenuAnime();
        GameValues.PlayerData.IsDigital = false;
        // Unity's ToString for a component gives "ObjectName (TypeName)", so entries in
        // CAMERA_NONE_EFFECT_COMPONENT must use that form. Every camera Behaviour not listed there
        // is disabled.
        Behaviour[] allCameraBehaviourComponents = Camera.main.GetComponents<Behaviour>();
        for (int i = 0; i < allCameraBehaviourComponents.Length; i++)
        {
            if (SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(
                    allCameraBehaviourComponents[i]
                        .ToString()) == false)
            {
                allCameraBehaviourComponents[i]
                    .enabled = false;
            }
        }//重開遊戲要停用相機身上Behaviour組建的特效
        // Every component in the post-processing Volume profile is switched off.
        foreach (VolumeComponent componem in GameObjs.CameraEffectObjsDict[
                     GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>().profile.components)
        {
            componem.active = false;
        }//取消特效

        if (GameValues.IsFight)
        {
            GameValues.FightManager.LeaveGameFunciton();
        }
        if (GameValues.IsExploreMode)
        {
            GameValues.ExploreManager.ExitExplore();
        }
        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        GameValues.IsThisAVGEndWillExplore = false;
        GameValues.IsThisAVGEndWillFight = false;
        GameValues.IsInGame = false;
        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(false);
        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(false);
        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel].SetActive(false);
        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel].SetActive(false);
        // These fight scene objects are used without checks, so GameValues.FightManager must exist
        // even when no fight is running. The time-state arrays are reset to their _Normal versions
        // before ChangeTimeState reads them.
        GameValues.FightManager.FightScene.WinAnimeObj.SetActive(false);
        GameValues.FightManager.FightScene.LoseAnimeObj.SetActive(false);
        GameValues.IsPassedThisExploreNode = false;
        GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR = GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR_Normal;
        GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR = GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR = GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR = GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR = GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR = GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR_Normal;
        GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR = GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR_Normal;
        GameValues.stateController.ChangeTimeState();
        GameValues.IsDayFirstTurn = false;
        GameValues.IsAVGCommandStopFastForwardAWhile = false;
        GameValues.AVGBeforeNewSkinSlotAttachmentDict = new Dictionary<string, Dictionary<string, Attachment>>();
        GameValues.AVGBeforeNewSkinSlotAlphaDict = new Dictionary<string, Dictionary<string, float>>();
        Time.timeScale = 1;
    }

    #endregion

    #region 遊戲物件初始相關

    /// <summary>
    /// 依照結局下不同封面動畫
    /// </summary>
    public static void StartMenuAnime()
    {
        // Any recorded pass (PassTime above 0) switches the title animation to its second variant.
        if (GameValues.AchievementData.PassTime > 0)
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj].GetComponent<Animator>().Play("SynenixFloat_2");
        }
        else
        {
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj].GetComponent<Animator>().Play("SynenixFloat_1");
        }
    }

    #endregion

    #region 遊戲訊息介面物件執行相關

    /// <summary>
    /// 將需成就解鎖的資料傳進來
    /// </summary>
    /// <param name="ConditionList"></param>
    public static void SteamAchievement(List<string> ConditionList)
    {
        // Each input is "type^value". For each achievement, its conditions are checked in order
        // against this one input, and conditions of a different type are skipped. Type 1 needs an
        // exact value match; type 2 needs the input number to be at least the threshold.
        List<string> unlockAchievementList = new List<string>();
        for (int i = 0; i < ConditionList.Count; i++)
        {
            string[] CheckConditionArr = ConditionList[i].Split('^');
            string CheckType = CheckConditionArr[0];
            for (int y = 0; y < GameValues.SteamDataArr.Length; y++)
            {
                for (int x = 0; x < GameValues.SteamDataArr[y].ConditionList.Count; x++)
                {
                    string[] tmpConditionArr = GameValues.SteamDataArr[y].ConditionList[x].Split('^');
                    string tmpCheckType = tmpConditionArr[0];
                    if (CheckType == tmpCheckType)
                    {
                        if (CheckType == "1")
                        {
                            if (CheckConditionArr[1] == tmpConditionArr[1])
                            {
                                // An achievement is queued only when the input passes its last
                                // condition and every earlier condition of the same type. A failed
                                // check breaks out of that achievement's list: conditions ["1^A",
                                // "1^B"] with input "1^B" fail at "1^A" and unlock nothing.
                                if (x == GameValues.SteamDataArr[y].ConditionList.Count - 1)
                                {
                                    unlockAchievementList.Add(GameValues.SteamDataArr[y].APIName);
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (CheckType == "2")
                        {
                            if (int.TryParse(CheckConditionArr[1], out int value1))
                            {
                                if (int.TryParse(tmpConditionArr[1], out int value2))
                                {
                                    if (value1 >= value2)//如果我設定該成就是17次,我解鎖第18次也會觸發
                                    {
                                        if (x == GameValues.SteamDataArr[y].ConditionList.Count - 1)
                                        {
                                            unlockAchievementList.Add(GameValues.SteamDataArr[y].APIName);
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }
                                else
                                {
                                    Debug.LogError("SteamData裡APIName為:[" + GameValues.SteamDataArr[y].APIName + "]的條件式裡[" + tmpConditionArr[1] + "]無法轉成整數");
                                }
                            }
                            else
                            {
                                Debug.LogError("傳入的參數:[" + CheckConditionArr[1] + "]無法轉成整數");
                            }
                        }
                    }
                }
            }
        }
        if (unlockAchievementList.Count != 0)
        {
            for (int i = 0; i < unlockAchievementList.Count; i++)
            {
                // SteamAPI.Init is tried for each achievement; when it fails, that unlock is
                // skipped, not retried. StoreStats uploads each change right after SetAchievement.
                if (SteamAPI.Init())
                {
                    SteamUserStats.SetAchievement(unlockAchievementList[i]);
                    SteamUserStats.StoreStats();
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the system log to the bottom, since vertical normalized position 0 is the bottom of
    /// a ScrollRect. SystemMsgAddWords schedules it with a short delay, so the content has been
    /// resized for the new text before the scroll.
    /// </summary>
    static UnityAction systemMsgAddWordsAction = () =>
    {
        GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
    };
    /// <summary>
    /// Shared random source for Shuffle. System.Random is not thread-safe, so Shuffle should only
    /// be called from one thread at a time.
    /// </summary>
    static System.Random rng = new System.Random();

    /// <summary>
    /// 系統訊息提示介面增加文字
    /// </summary>
    /// <param name="addWords"></param>
    /// <param name="msgKind"></param>
    public static void SystemMsgAddWords(string addWords, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM msgKind = SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING)
    {
        // Nothing is written unless IsLog is on and the scroll view exists, so calls made while
        // logging is off are lost, not buffered.
        if (GameValues.IsLog && GameObjs.SystemMsgScrollViewObj != null)
        {
            GameObject msgScrollViewContentObj = GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject;
            string originWords = msgScrollViewContentObj.GetComponent<Text>().text;
            // Once the log text reaches 10000 characters, it is written to a timestamped file
            // through DataManager.WriteLog and replaced by a single line naming that file. The new
            // message is then appended after that line.
            if (originWords.Length >= 10000)
            {
                string fileName = "Log_" + DateTime.Now.ToString("yyyy-MM-dd[HH-mm-ss]") + ".file";
                DataManager.WriteLog(fileName, originWords);
                originWords = "<color='#3bcdb2'>[資料清空]將其檔案放在" + SYSTEM_PARAMETER.FILE_PATH + "Logs/" + fileName + "</color>";
                msgScrollViewContentObj.GetComponent<Text>().text = originWords;
            }

            if (msgKind == SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR)
            {
                addWords = "<i><color='#ffff00'>*****Error*****\n" + addWords + "\n*****Error*****</color></i>";
            }
            else if (msgKind == SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.WARNNING)
            {
                addWords = "<i><color='#ffff00'>*****Warnning*****\n" + addWords + "\n*****Warnning*****</color></i>";
            }
            // Messages are separated by a blank line, and the first message in an empty log gets
            // no leading separator.
            if (originWords == "")
            {
                msgScrollViewContentObj.GetComponent<Text>().text = addWords;
            }
            else
            {
                msgScrollViewContentObj.GetComponent<Text>().text = originWords + "\n\n" + addWords;
            }
            // Earlier pending scrolls are cancelled first, so a burst of messages leads to a
            // single scroll to the bottom.
            StopMyAllCoroutine(GameObjs.SystemMsgScrollViewObj);
            RunMyCoroutine(GameObjs.SystemMsgScrollViewObj, systemMsgAddWordsAction, 0.01f);
        }
    }

    /// <summary>
    /// 顯示所有玩家資料(上帝模式)
    /// </summary>
    public static void ShowAllPlayerData()
    {
        // Rebuilds the debug panel text from scratch for each type in VarForGodMode.ClassType.
        // Only PlayerData is given an instance; the other types get a null target, so only their
        // static members can be read.
        GameObject emptySlotObj = GameObjs.PlayerDataScrollViewObj.GetComponent<ScrollRect>().content.gameObject;
        emptySlotObj.GetComponent<Text>().text = "";
        Type type = GameValues.PlayerData.GetType();
        for (int i = 0; i < VarForGodMode.ClassType.Length; i++)
        {
            object obj = null;
            if (VarForGodMode.ClassType[i] == typeof(PlayerData))
            {
                obj = GameValues.PlayerData;

            }
            showClassVar(VarForGodMode.ClassType[i], obj, emptySlotObj);
        }

    }

    static void showClassVar(Type type, object obj, GameObject textObj)
    {
        // Appends a name:value line for each property and then each public field not listed in
        // NotShowInPlayerPanel. Lists are joined with commas, dictionaries are shown as key->value
        // pairs, and equipment, job and chip units as their ID with extra fields.
        Type playerType = GameValues.PlayerData.GetType();
        int tmpFieldsCount = type.GetFields().Length;
        int tmpPropertiesCount = type.GetProperties().Length;
        for (int i = 0; i < tmpPropertiesCount; i++)
        {
            string addStr;
            PropertyInfo info = type.GetProperties()[i];
            string name = info.Name;
            if (VarForGodMode.NotShowInPlayerPanel.Contains(name) == false)
            {
                if (info.PropertyType == typeof(List<int>))
                {
                    string strVar = "";
                    List<int> intList = (List<int>)info.GetValue(obj);
                    for (int x = 0; x < intList.Count; x++)
                    {
                        if (x != intList.Count - 1)
                        {
                            strVar = strVar + intList[x].ToString() + ",";
                        }
                        else
                        {
                            strVar += intList[x].ToString();
                        }
                    }
                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<string>))
                {
                    string strVar = "";
                    List<string> strList = (List<string>)info.GetValue(obj);
                    if (strList != null)
                    {
                        for (int x = 0; x < strList.Count; x++)
                        {
                            if (x != strList.Count - 1)
                            {
                                strVar = strVar + strList[x] + ",";
                            }
                            else
                            {
                                strVar += strList[x];
                            }
                        }
                    }

                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(Dictionary<int, int>))
                {
                    string strVar = "";
                    Dictionary<int, int> tmpDict = (Dictionary<int, int>)info.GetValue(obj);
                    int dictCountMinus1 = 0;
                    foreach (KeyValuePair<int, int> keyValuePair in tmpDict)
                    {
                        if (dictCountMinus1 != tmpDict.Count - 1)
                        {
                            strVar = strVar + keyValuePair.Key.ToString() + "->" + keyValuePair.Value.ToString() + ",";
                        }
                        else
                        {
                            strVar = strVar + keyValuePair.Key.ToString() + "->" + keyValuePair.Value.ToString();
                        }
                        dictCountMinus1++;
                    }

                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(Dictionary<string, bool>))
                {
                    string strVar = "";
                    Dictionary<string, bool> tmpDict = (Dictionary<string, bool>)info.GetValue(obj);
                    int dictCountMinus1 = 0;
                    foreach (KeyValuePair<string, bool> keyValuePair in tmpDict)
                    {
                        if (dictCountMinus1 != tmpDict.Count - 1)
                        {
                            strVar = strVar + keyValuePair.Key + "->" + keyValuePair.Value.ToString() + ",";
                        }
                        else
                        {
                            strVar = strVar + keyValuePair.Key + "->" + keyValuePair.Value.ToString();
                        }
                        dictCountMinus1++;
                    }

                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
                {
                    string strVar = "";
                    List<PlayerHasEquipItemUnit> tmpList = (List<PlayerHasEquipItemUnit>)info.GetValue(obj);
                    for (int x = 0; x < tmpList.Count; x++)
                    {
                        if (x != tmpList.Count - 1)
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + "(LV" + tmpList[x].LV + "),";
                        }
                        else
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + "(LV" + tmpList[x].LV + ")";
                        }
                    }
                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<PlayerHasJobUnit>))
                {
                    string strVar = "";
                    List<PlayerHasJobUnit> tmpList = (List<PlayerHasJobUnit>)info.GetValue(obj);
                    for (int x = 0; x < tmpList.Count; x++)
                    {
                        if (x != tmpList.Count - 1)
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + " Success:" + tmpList[x].GoodTime + ",";
                        }
                        else
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + " Success:" + tmpList[x].GoodTime;
                        }
                    }
                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<PlayerHasChipUnit>))
                {
                    string strVar = "";
                    List<PlayerHasChipUnit> tmpList = (List<PlayerHasChipUnit>)info.GetValue(obj);
                    for (int x = 0; x < tmpList.Count; x++)
                    {
                        if (x != tmpList.Count - 1)
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + " {Ammo:" + tmpList[x].Ammo + ";InsertIndex:" + tmpList[x].InsertIndex + "},";
                        }
                        else
                        {
                            strVar = strVar + tmpList[x].ID.ToString() + " {Ammo:" + tmpList[x].Ammo + ";InsertIndex:" + tmpList[x].InsertIndex + "}";
                        }
                    }
                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<PlayerHasExploreUnit>))
                {
                    JSONObject tmpResultObj = new JSONObject();
                    GameValues.DataManager.genericSaveCommonFunc<List<PlayerHasExploreUnit>, int, int>(ref tmpResultObj, typeof(PlayerData).GetProperty("HasExploreIDList"), GameValues.PlayerData);
                    addStr = name + ":" + "\n直接看左邊的InputFiled全選複製貼到記事本看";
                }
                else if (info.PropertyType == typeof(List<PlayerHasFightUnit>))
                {
                    string strVar = "\n直接看左邊的InputFiled全選複製貼到記事本看";
                    addStr = name + ":" + strVar;
                }
                else if (info.PropertyType == typeof(List<PlayerHasBuffAndDeBuffListUnit>))
                {
                    // Buff and debuff lists are turned into JSON through DataManager's save
                    // routine and shown in full.
                    JSONObject tmpResultObj = new JSONObject();
                    GameValues.DataManager.genericSaveCommonFunc<List<PlayerHasBuffAndDeBuffListUnit>, int, int>(ref tmpResultObj, typeof(PlayerData).GetProperty(name), GameValues.PlayerData);
                    addStr = name + ":" + "\n" + tmpResultObj.ToString();
                }
                else
                {
                    // The null-conditional turns a null value into empty text after the colon
                    // instead of throwing.
                    addStr = name + ":" + info.GetValue(obj)?.ToString();
                }
                textObj.GetComponent<Text>().text = textObj.GetComponent<Text>().text + addStr + "\n";
            }
        }
        for (int w = 0; w < tmpFieldsCount; w++)
        {
            string addStr;
            FieldInfo info = type.GetFields()[w];
            string name = info.Name;
            if (VarForGodMode.NotShowInPlayerPanel.Contains(name) == false)
            {
                if (info.FieldType == typeof(List<int>))
                {
                    string strVar = "";
                    List<int> intList = (List<int>)info.GetValue(obj);
                    for (int x = 0; x < intList.Count; x++)
                    {
                        if (x != intList.Count - 1)
                        {
                            strVar = strVar + intList[x].ToString() + ",";
                        }
                        else
                        {
                            strVar += intList[x].ToString();
                        }
                    }

                    addStr = name + ":" + strVar;
                }
                else
                {
                    addStr = name + ":" + info.GetValue(obj)?.ToString();
                }

                textObj.GetComponent<Text>().text = textObj.GetComponent<Text>().text + addStr + "\n";
            }
        }
    }

    /// <summary>
    /// 寫出資料props
    /// </summary>
    /// <param name="chosenData"></param>
    /// <param name="setTextObj"></param>
    /// <param name="isAddBefore"></param>
    /// <param name="addWords"></param>
    public static void showAllVarValue(DataParent chosenData, GameObject setTextObj, bool isAddBefore = false, string addWords = "")
    {
        // Writes a name:value line for each public property, expanding List<int> and List<string>
        // through showListVar and skipping other generic types. Every property value must be
        // non-null, since GetType() is called on each. A null chosenData leaves the text as it
        // was.
        string tmpStr = "";
        if (chosenData != null)
        {
            Type type = chosenData.GetType();
            int propertyCount = type.GetProperties().Length;
            for (int i = 0; i < propertyCount; i++)
            {
                if (type.GetProperties()[i].GetValue(chosenData).GetType().IsGenericType == false)
                {
                    tmpStr = tmpStr + type.GetProperties()[i].Name + ":" + type.GetProperties()[i].GetValue(chosenData)?.ToString() + "\n";
                }
                else if (type.GetProperties()[i].GetValue(chosenData).GetType() == typeof(List<int>))
                {
                    showListVar<int>(chosenData, type, ref tmpStr, i);
                }
                else if (type.GetProperties()[i].GetValue(chosenData).GetType() == typeof(List<string>))
                {
                    showListVar<string>(chosenData, type, ref tmpStr, i);
                }
            }
            // With isAddBefore the new lines go after the existing text and addWords; otherwise
            // they replace the text.
            if (isAddBefore == false)
            {
                setTextObj.GetComponent<Text>().text = tmpStr;
            }
            else
            {
                setTextObj.GetComponent<Text>().text = setTextObj.GetComponent<Text>().text + addWords + tmpStr;
            }
        }
    }

    private static void showListVar<T>(DataParent chosenData, Type dataType, ref string tmpStr, int varIndex)
    {
        // Items are comma-separated and the line ends with a newline after the last one: [1, 2]
        // gives "Name:1,2". An empty list writes "Name:" followed by the word meaning none.
        tmpStr = tmpStr + dataType.GetProperties()[varIndex].Name + ":";
        List<T> tmpList = (List<T>)dataType.GetProperties()[varIndex].GetValue(chosenData);
        for (int j = 0; j < tmpList.Count; j++)
        {
            if (j != tmpList.Count - 1)
            {
                tmpStr = tmpStr + tmpList[j]?.ToString() + ",";
            }
            else
            {
                tmpStr = tmpStr + tmpList[j]?.ToString() + "\n";
            }
        }

        if (tmpList.Count == 0)
        {
            tmpStr = tmpStr + "沒有" + "\n";
        }
    }

    /// <summary>
    /// 顯示沒有資料修改介面
    /// </summary>
    public static void ShowModifyNoData()
    {
        GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text = "No Data";
    }

    /// <summary>
    /// 顯示裝備資料
    /// </summary>
    /// <param name="thisEqIndexInData"></param>
    /// <param name="thiseqID"></param>
    public static void ShowEquipmentData(EquipmentData thisEqIndexInData, int thiseqID)
    {
        showAllVarValue(thisEqIndexInData, GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentInfo]);
    }

    /// <summary>
    /// 設定Image type是FilledImage的填充比例
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    public static void SetImageSliderValue(GameObject obj, float value)
    {
        // Each failed precondition logs and returns without changing anything. Unity clamps
        // fillAmount to the 0..1 range.
        if (obj == null)
        {
            Debug.LogError("別傳null進來");
            return;
        }
        Image tmpObj = obj.GetComponent<Image>();
        if (tmpObj == null)
        {
            Debug.LogError(obj.name + "請掛上Image");
            return;
        }
        if (tmpObj.type != Image.Type.Filled)
        {
            Debug.LogError(obj.name + "Image Type須是Filled");
            return;
        }
        tmpObj.fillAmount = value;
    }

    /// <summary>
    /// 轉換目前值應有的真正值(2023/06/16是因為Slider的Image方向是雙向的正負才造此產物)
    /// </summary>
    /// <param name="value"></param>
    /// <param name="var1"></param>
    /// <param name="var2"></param>
    /// <param name="var3"></param>
    /// <param name="isAdd"></param>
    /// <returns></returns>
    public static float GetMySliderRealValue(float value, float var1, float var2, float var3, bool isAdd = true)
    {
        // Piecewise-linear map of a 0..1 slider value through var1, var2 and var3, with var2 at
        // the midpoint. With var1 0, var2 10 and var3 100, a value of 0.25 gives 5, 0.5 gives 10
        // and 0.75 gives 55.
        float realValue = 0;
        if (isAdd)
        {
            if (value < 0.5)
            {
                realValue = var1 + (value / 0.5f) * (var2 - var1);
            }
            else
            {
                realValue = var2 + ((value - 0.5f) / 0.5f) * (var3 - var2);
            }
        }
        else
        {
            if ((1 - value) < 0.5)
            {
                realValue = var3 + ((1 - value) / 0.5f) * (var2 - var3);
            }
            else
            {
                realValue = var2 + ((1 - value - 0.5f) / 0.5f) * (var1 - var2);
            }
        }
        return realValue;
    }

    /// <summary>
    /// 取得兩個點的切割線段位置
    /// </summary>
    /// <param name="APos"></param>
    /// <param name="BPos"></param>
    /// <param name="unitLength"></param>
    /// <returns></returns>
    public static Vector2 GetPoint(Vector2 APos, Vector2 BPos, float unitLength)
    {
        // Returns the point unitLength along the segment from APos toward BPos by weighting the
        // two ends: A (0,0), B (10,0) and unitLength 4 give (4,0). A length past the distance goes
        // beyond B, and equal points divide 0 by 0, giving NaN components.
        float unitNumber = Vector2.Distance(APos, BPos);
        return new Vector2(((unitNumber - unitLength) * APos.x + unitLength * BPos.x) / unitNumber,
            ((unitNumber - unitLength) * APos.y + unitLength * BPos.y) / unitNumber);
    }

    /// <summary>
    /// 父轉身上的Transform只單獨啟用一個遊戲物件(子物件需要不掛animator的話才不會出細節Bug)
    /// </summary>
    /// <param name="parentTra"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject ActiveOne(Transform parentTra, string name)
    {
        // Children whose name matches exactly are activated and all others deactivated. With
        // duplicate names the last match is returned; with no match the result is null and every
        // child ends inactive.
        GameObject activeObj = null;
        int cnt = parentTra.childCount;
        for (int i = 0; i < cnt; i++)
        {
            Transform tra = parentTra.GetChild(i);
            if (tra.name == name)
            {
                tra.gameObject.SetActive(true);
                activeObj = tra.gameObject;
            }
            else
            {
                tra.gameObject.SetActive(false);
            }
        }
        return activeObj;
    }

    /// <summary>
    /// 不管子物件裡的子物件掛了Animator，因為關閉子物件(子物件需要不掛animator的話才不會出細節Bug)
    /// </summary>
    /// <param name="parentTra"></param>
    /// <param name="active"></param>
    /// <returns></returns>
    public static GameObject ChildAllSetActive(Transform parentTra, bool active)
    {
        // Only direct children are set; grandchildren keep their own active flags.
        GameObject activeObj = null;
        int cnt = parentTra.childCount;
        for (int i = 0; i < cnt; i++)
        {
            Transform tra = parentTra.GetChild(i);
            tra.gameObject.SetActive(active);
        }
        return activeObj;
    }

    /// <summary>
    /// 按鈕是否可互動
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="isAct"></param>
    public static void BtnInterActerble(Button btn, bool isAct)
    {
        btn.interactable = isAct;
    }

    /// <summary>
    /// 在特定動畫播放該動畫
    /// </summary>
    /// <param name="anime"></param>
    /// <param name="name"></param>
    public static void MyStartAnime(Animator anime, string name)
    {
        // Plays the state on every layer that has it, so a name shared by several layers starts on
        // all of them. A name found on no layer does nothing.
        int cnt = anime.layerCount;
        for (int i = 0; i < cnt; i++)
        {
            if (anime.HasState(i, Animator.StringToHash(name)))
            {
                anime.Play(name, i);
            }
        }
    }

    /// <summary>
    /// 檢查是否該動畫狀態下有該動畫
    /// </summary>
    /// <param name="anime"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool CheckHadAnimeState(Animator anime, string name)
    {
        // True if any layer has the state. The loop checks every layer even after a match.
        bool isHave = false;
        int cnt = anime.layerCount;
        for (int i = 0; i < cnt; i++)
        {
            if (anime.HasState(i, Animator.StringToHash(name)))
            {
                isHave = true;
            }
        }
        return isHave;
    }

    /// <summary>
    /// 透過字串看該type是否有屬性
    /// </summary>
    /// <param name="type"></param>
    /// <param name="varName"></param>
    /// <param name="isField"></param>
    /// <returns></returns>
    public static bool CheckValueByString(Type type, string varName, bool isField = true)
    {
        // GetField and GetProperty without binding flags search public instance and static members
        // only, so a private member reports false.
        bool tmpBool = false;
        if (isField)
        {
            if (type.GetField(varName) != null)
            {
                tmpBool = true;
            }
        }
        else
        {
            if (type.GetProperty(varName) != null)
            {
                tmpBool = true;
            }
        }
        return tmpBool;
    }

    /// <summary>
    /// 透過字串調用變數的內容
    /// </summary>
    /// <param name="type"></param>
    /// <param name="varName"></param>
    /// <param name="isField"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static object GetValueByString(Type type, string varName, bool isField = true, object obj = null)
    {
        // Pass a null obj for static members. A failed lookup logs and returns null, so callers
        // cannot tell a missing member from a member whose value is null.
        object getValue = null;
        if (isField)
        {
            FieldInfo tmpInfo = type.GetField(varName);
            if (tmpInfo == null)
            {
                string tmpMsg = "取得變數名為:" + varName + "的內容失敗";
                GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
            else
            {
                getValue = tmpInfo.GetValue(obj);
            }
        }
        else
        {
            PropertyInfo tmpInfo = type.GetProperty(varName);
            if (tmpInfo == null)
            {
                string tmpMsg = "取得變數名為:" + varName + "的內容失敗";
                GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
            else
            {
                getValue = tmpInfo.GetValue(obj);
            }
        }
        return getValue;
    }

    /// <summary>
    /// 透過字串設定變數的內容
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type"></param>
    /// <param name="varName"></param>
    /// <param name="setValue"></param>
    /// <param name="isField"></param>
    /// <param name="obj"></param>
    public static void SetValueByString<T>(Type type, string varName, T setValue, bool isField = true, object obj = null)
    {
        // Uses the same lookup rules as GetValueByString. If obj is a boxed struct, SetValue
        // changes that box, not the caller's original variable.
        if (isField)
        {
            FieldInfo tmpInfo = type.GetField(varName);
            if (tmpInfo == null)
            {
                string tmpMsg = "設定變數名為:" + varName + "的內容失敗";
                GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
            else
            {
                tmpInfo.SetValue(obj, setValue);
            }
        }
        else
        {
            PropertyInfo tmpInfo = type.GetProperty(varName);
            if (tmpInfo == null)
            {
                string tmpMsg = "設定變數名為:" + varName + "的內容失敗";
                GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
            else
            {
                tmpInfo.SetValue(obj, setValue);
            }
        }
    }

    /// <summary>
    /// 取得裝備技能和被動技能的清單
    /// </summary>
    /// <param name="tmpEqData"></param>
    /// <returns></returns>
    public static List<int> GetAllSkillList(EquipmentData tmpEqData)
    {
        // Each entry is "id^…" and only the part before the first '^' is kept, so "105^3" yields
        // 105. Active skills come first, then passive ones, and duplicates are kept. An entry
        // whose ID fails to parse is reported and skipped.
        List<int> tmpList = new List<int>();
        for (int i = 0; i < tmpEqData.SkillList.Count; i++)
        {
            try
            {
                int id = int.Parse(tmpEqData.SkillList[i].Split('^')[0]);
                tmpList.Add(id);
            }
            catch (Exception error)
            {
                string tmpMsg = error.ToString() + "\nEquipmentData資料ID為[" + tmpEqData.ID.ToString() +
                                "]的SkillList格式[" + tmpEqData.SkillList[i].Split('^')[0] + "]有誤[應該是欄位資料該數字不是數字]";
                SystemMsgAddWords(tmpMsg
                    , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
        }
        for (int i = 0; i < tmpEqData.PassiveSkillList.Count; i++)
        {
            try
            {
                int id = int.Parse(tmpEqData.PassiveSkillList[i].Split('^')[0]);
                tmpList.Add(id);
            }
            catch (Exception error)
            {
                string tmpMsg = error.ToString() + "\nEquipmentData資料ID為[" + tmpEqData.ID.ToString() +
                                "]的PassiveSkillList格式[" + tmpEqData.PassiveSkillList[i] + "]有誤[應該是第一格欄位資料該數字不是數字]";
                SystemMsgAddWords(tmpMsg
                    , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
        }
        return tmpList;
    }

    /// <summary>
    /// 刪除父轉d子物件(immediate >>自動刪除物件,F也不會有底下的子物件)
    ///要在編輯器執行則一定要使用DestroyImmediate
    /// OnDestory裡不能用destroyImmediate給引擎警告
    /// </summary>
    /// <param name="ParentTra"></param>
    public static void DestroyChildren(Transform ParentTra, bool isImmediate = false)
    {
        // Immediate mode always removes index 0, because DestroyImmediate detaches the child at
        // once and shifts the rest down. Deferred Destroy leaves children in place until the frame
        // ends, so indexing up to the saved count stays valid, and childCount is unchanged for the
        // rest of this frame.
        if (isImmediate)
        {
            while (ParentTra.childCount > 0)
            {
                GameObject.DestroyImmediate(ParentTra.GetChild(0).gameObject);
            }
        }
        else
        {
            int cnt = ParentTra.childCount;
            for (int i = 0; i < cnt; i++)
            {
                GameObject.Destroy(ParentTra.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 取玩家擁有的裝備資料
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static EquipmentData GetPlayerEqData(int id)
    {
        // Combines the static equipment record with the player's own copy. When either record is
        // missing, an error is posted and a new EquipmentData with only its constructor values is
        // returned, so the result is never null.
        EquipmentData returnData = new EquipmentData();
        EquipmentData thisEqIndexInData = Array.Find(GameValues.EquipmentDataArr, EquipmentData => EquipmentData.ID == id);
        if (thisEqIndexInData == null)
        {
            string tmpMsg = "EquipmentData裡沒有ID為[" + id.ToString() + "]的資料";
            SystemMsgAddWords(tmpMsg
                , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(tmpMsg);


        }
        else
        {
            PlayerHasEquipItemUnit playerHasData = Array.Find(GameValues.PlayerData.HasEquipmentList.ToArray(), unit => unit.ID == id);
            if (playerHasData == null)
            {
                string tmpMsg = "玩家擁有的裝備裡沒有ID為[" + id.ToString() + "]的資料";
                SystemMsgAddWords(tmpMsg
                    , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);

            }
            else
            {
                returnData.ID = id;
                returnData.SkillList = thisEqIndexInData.SkillList.ToList();
                returnData.PassiveSkillList = thisEqIndexInData.PassiveSkillList.ToList();
                // The four main stats are scaled by 1 - DEBUFF_RATE × Debuff and rounded. With
                // DEBUFF_RATE 0.1, Debuff 2 and Strength 50, the result is round(50 × 0.8) = 40.
                // The skill lists are copied, so later edits do not touch the static record.
                float tmpDebuff = GlobalValues.EQUIPMENT_PARAMETER.DEBUFF_RATE * playerHasData.Debuff;
                returnData.Strength = (int)Math.Round(thisEqIndexInData.Strength * (1 - tmpDebuff));
                returnData.Drive = (int)Math.Round(thisEqIndexInData.Drive * (1 - tmpDebuff));
                returnData.Calculation = (int)Math.Round(thisEqIndexInData.Calculation * (1 - tmpDebuff));
                returnData.Performance = (int)Math.Round(thisEqIndexInData.Performance * (1 - tmpDebuff));
                returnData.Armor = thisEqIndexInData.Armor;
                returnData.Power = thisEqIndexInData.Power;
                returnData.Digit = thisEqIndexInData.Digit;
                returnData.Tech = thisEqIndexInData.Tech;
                returnData.ActionUnhide = thisEqIndexInData.ActionUnhide;
                returnData.Date = playerHasData.Date;
            }
        }

        return returnData;
    }

    /// <summary>
    /// 取得玩家擁有的裝備的debuff值
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetPlayerEquipmentDebuff(int id)
    {
        // Returns 0 both for an item the player does not own and for one with no debuff; only the
        // posted error tells the two cases apart.
        int returnNumber = 0;
        PlayerHasEquipItemUnit playerHasData = GameValues.PlayerData.HasEquipmentList.Find(unit => unit.ID == id);
        if (playerHasData == null)
        {
            string tmpMsg = "玩家擁有的裝備裡沒有ID為[" + id.ToString() + "]的資料";
            SystemMsgAddWords(tmpMsg
                , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(tmpMsg);
        }
        else
        {
            returnNumber = playerHasData.Debuff;
        }
        return returnNumber;
    }

    /// <summary>
    /// 設定玩家擁有的裝備的debuff值
    /// </summary>
    /// <param name="playerData"></param>
    /// <param name="id"></param>
    /// <param name="setValue"></param>
    public static void SetPlayerEquipmentDebuff(PlayerData playerData, int id, int setValue)
    {
        // A worn item's stats are part of the player's totals, so the old values are subtracted
        // before Debuff changes and the new ones added afterwards. Skipping either step would
        // leave the totals off by the difference.
        PlayerHasEquipItemUnit playerHasData = playerData.HasEquipmentList.Find(unit => unit.ID == id);
        if (playerHasData == null)
        {
            string tmpMsg = "玩家擁有的裝備裡沒有ID為[" + id.ToString() + "]的資料";
            SystemMsgAddWords(tmpMsg
                , SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(tmpMsg);
        }
        else
        {
            //由於這個debuff值會影響到數值
            bool isNowEquip = false;
            ItemSetAttr itemSetAttr = new ItemSetAttr();
            //看看設定數值的那個是否是正在裝備中,是的話要先減再加
            if (GameValues.PlayerData.EquipNowList.Contains(id))
            {
                isNowEquip = true;
                itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, id
                    , GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
            }

            // Debuff is written before GetPlayerEqData is called, because that method reads the
            // player's Debuff to compute the new stats copied below.
            playerHasData.Debuff = setValue;
            EquipmentData thisEqInData = GetPlayerEqData(id);
            playerHasData.Strength = thisEqInData.Strength;
            playerHasData.Drive = thisEqInData.Drive;
            playerHasData.Calculation = thisEqInData.Calculation;
            playerHasData.Performance = thisEqInData.Performance;
            playerHasData.Power = thisEqInData.Power;
            playerHasData.Digit = thisEqInData.Digit;
            playerHasData.Tech = thisEqInData.Tech;
            playerHasData.ActionUnhide = thisEqInData.ActionUnhide;
            playerHasData.Armor = thisEqInData.Armor;

            if (isNowEquip)
            {
                itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, id
                    , GlobalValues.GeneralValues.ValueSet_ENUM.PLUS); //真正新數值
                ShowAllPlayerData();//如果上帝模式有開要重新整理一次

            }
        }
    }

    /// <summary>
    /// 讓換裝備避難所顯示不是實際的裝備數值
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="tmpValue"></param>
    /// <param name="realValue"></param>
    public static void SetEuipmentPanelTmpNewValue(GameObject obj, int tmpValue, int realValue)
    {
        // Animates to the preview number and colours it by comparing it with the real value:
        // higher, lower or equal pick the up, down or no-change colour. A colour string that fails
        // to parse leaves the colour as it was.
        NumberChange(obj, tmpValue);

        Color setColor;
        string setColorStr = GlobalValues.EQUIPMENT_PARAMETER.TMP_NEW_VALUE_COLOR_STR_NOCHANGE;
        if (tmpValue > realValue)
        {
            setColorStr = GlobalValues.EQUIPMENT_PARAMETER.TMP_NEW_VALUE_COLOR_STR_UP;
        }
        else if (tmpValue < realValue)
        {
            setColorStr = GlobalValues.EQUIPMENT_PARAMETER.TMP_NEW_VALUE_COLOR_STR_DOWN;
        }

        if (ColorUtility.TryParseHtmlString(setColorStr, out setColor))
        {
            obj.GetComponent<TextMeshProUGUI>().color = setColor;
        }
    }

    /// <summary>
    /// 添加上限插入晶片數
    /// </summary>
    public static void AddChipMax(int add)
    {
        // The cap is the number of slot objects under Group_UsedChip: an increase is clamped to
        // it, and nothing happens once ChipMax already equals it. With 6 slots, ChipMax 4 and add
        // 3, add becomes 2, ChipMax becomes 6, and slots 4 and 5 get their unlock animation flag.
        Transform containTra = GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform;
        if (GameValues.PlayerData.ChipMax != containTra.childCount)
        {
            if (GameValues.PlayerData.ChipMax + add > containTra.childCount)
            {
                add = containTra.childCount - GameValues.PlayerData.ChipMax;
            }
            GameValues.PlayerData.ChipMax += add;
            for (int i = GameValues.PlayerData.ChipMax - add; i < GameValues.PlayerData.ChipMax; i++)
            {
                containTra.GetChild(i).GetComponent<BtnUsedChipUnit>().isStartUnlcokAnime = true;
            }
        }
    }

    /// <summary>
    /// 輸入圖片路徑回傳圖片
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static Texture2D LoadPNG(string filePath)
    {
        // Returns null when the file does not exist. LoadImage replaces the 2×2 starting size with
        // the decoded image's dimensions.
        Texture2D tex = null;
        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        return tex;
    }

    /// <summary>
    /// 開啟問候說明或是螢幕亮度一開始開啟的提示
    /// </summary>
    /// <param name="animeObj"></param>
    /// <param name="stateStr"></param>
    public static void OpenBefeorePanel(GameObject animeObj, string stateStr)
    {
        // Activates the panel, starts its show animation with instant off, and plays the requested
        // Animator state in the same frame.
        Animator tmpAnime = animeObj.GetComponentInChildren<Animator>();

        animeObj.SetActive(true);
        animeObj.GetComponentInChildren<UIView>().Show(false);
        tmpAnime.Play(stateStr);
    }

    /// <summary>
    /// 取得玩家HP最大值
    /// </summary>
    /// <returns></returns>
    public static int GetHPMax()
    {
        // Maximum HP is the player's Armor value.
        return GlobalValues.GameValues.PlayerData.Armor;
    }

    /// <summary>
    /// 遞迴訊息
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="MsgList"></param>
    /// <param name="ResultMsgList"></param>
    public static void MessageRecursive(GameObject obj, List<string> MsgList, List<UnityAction> ResultAfterHideActionList, UnityAction showAction = null)
    {
        // Shows messages one at a time from the front of MsgList, pairing each with the front of
        // ResultAfterHideActionList while it has items; both lists are consumed in place. The next
        // message starts from the current one's button click, so n messages need n clicks. The
        // recursive call leaves out showAction, so only the first message gets it.
        UnityAction infoAfterHideAction = () =>
        {
            if (MsgList.Count != 0)
            {
                MessageRecursive(obj, MsgList, ResultAfterHideActionList);
            }
        };
        if (MsgList.Count != 0)
        {
            string msgStr = MsgList[0];
            MsgList.RemoveAt(0);
            UnityAction resultAfterHideAction = null;
            if (ResultAfterHideActionList.Count != 0)
            {
                resultAfterHideAction = ResultAfterHideActionList[0];
                ResultAfterHideActionList.RemoveAt(0);
            }
            MainMessage(obj, msgStr, infoAfterHideAction, resultAfterHideAction, showAction);
        }
    }

    /// <summary>
    /// 取得語系字串
    /// </summary>
    /// <param name="InfoName"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetLangText(string InfoName, string key)
    {
        // InfoName is lower-cased to match the TextTable cache keys, and a missing table throws
        // KeyNotFoundException. The text is picked for the language currently saved in settings.
        return GameObjs.TextTableResLoadDic[InfoName.ToLower()].GetFieldTextForLanguage(key, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
    }

    /// <summary>
    /// 跑動畫序列
    /// </summary>
    /// <param name="animeGroupSequence"></param>
    public static void DealAnimeGroupDict(AnimeGroupSequence animeGroupSequence)
    {
        // Each entry is checked across all layers and then played on its own Layer. A missing
        // state is reported, and the rest of the sequence still plays.
        for (int i = 0; i < animeGroupSequence.List.Count; i++)
        {
            if (CheckHadAnimeState(animeGroupSequence.List[i].AnimeCtrl, animeGroupSequence.List[i].StateName))
            {
                animeGroupSequence.List[i].AnimeCtrl.Play(animeGroupSequence.List[i].StateName, animeGroupSequence.List[i].Layer);
            }
            else
            {
                string tmpMsg = "欲播放的動畫沒有該State[" + animeGroupSequence.List[i].StateName + "]";
                SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
        }
    }

    /// <summary>
    /// 檢查該NodeID的ActionList裡是否有該字串的參數,並回傳它
    /// </summary>
    /// <param name="Data"></param>
    /// <param name="nodeID"></param>
    /// <param name="valueName"></param>
    /// <param name="getValue"></param>
    /// <returns></returns>
    public static bool CheckFSMNodeHasValueName<T>(FSM Data, int nodeID, string valueName, ref T getValue, bool ishowLog = false)
    {
        // The node must implement ITaskAssignable with an ActionList task, or the casts give null
        // and the access throws. Only SetVariable<T> actions with exactly type T count; if several
        // set the same variable, the last one's valueB is returned. getValue is left unchanged
        // when nothing matches.
        bool isOk = false;
        List<NodeCanvas.Framework.ActionTask> tmpActions = ((Data.GetNodeWithID(nodeID) as NodeCanvas.Framework.ITaskAssignable).task as NodeCanvas.Framework.ActionList).actions;
        for (int i = 0; i < tmpActions.Count; i++)
        {
            if (tmpActions[i].GetType() == typeof(SetVariable<T>))
            {
                SetVariable<T> tmpActionTask = (tmpActions[i] as SetVariable<T>);
                if (tmpActionTask.valueA.name == valueName)
                {
                    isOk = true;
                    getValue = tmpActionTask.valueB.value;
                    if (ishowLog)
                    {
                        Debug.LogError("nodeID:[" + nodeID + "],valueName:[" + valueName + "],getValue:[" + getValue.ToString() + "]");
                    }
                }
            }
        }
        return isOk;
    }

    #endregion

    #region 一般公共函數功能函數

    /// <summary>
    /// 打亂順序
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    public static void Shuffle<T>(this IList<T> list)
    {
        // Fisher–Yates shuffle: as n counts down from Count - 1 to 1, position n swaps with a
        // random index from 0 to n, which gives every order the same chance. Lists with 0 or 1
        // items are untouched.
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// 錯誤文字顯示
    /// </summary>
    /// <param name="errorStr"></param>
    public static void ErrorLog(string errorStr)
    {
        // Writes to the on-screen log, which only shows it when IsLog is on, and always to the
        // Unity console.
        SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
        Debug.LogError(errorStr);

    }

    /// <summary>
    /// 設置底下標記有7的Image材質(字型7)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ParentTra"></param>
    /// <param name="MaterialName"></param>
    public static void SetMarkedMaterial<T>(Transform ParentTra, string MaterialName) where T : MonoBehaviour
    {
        // T acts as a marker: every object under ParentTra that carries T gets its Image material
        // set, so each such object must also have an Image. A null MaterialName clears the
        // material, and an unknown name is reported and nothing changes.
        string materialStr = "";
        if (MaterialName != null)
        {
            materialStr = MaterialName.ToLower();
        }
        if (MaterialName != null && GameObjs.MaterialResLoadDic.ContainsKey(materialStr) == false)
        {
            GlobalFuncs.ErrorLog("Addressable Material has no this key:[" + MaterialName + "]");
            return;
        }
        Material tmpMaterial = null;
        if (MaterialName != null)
        {
            tmpMaterial = GameObjs.MaterialResLoadDic[materialStr];
        }

        T[] characterNameWeight7 = ParentTra.GetComponentsInChildren<T>();
        foreach (var nameWeight7 in characterNameWeight7)
        {
            nameWeight7.gameObject.GetComponent<UnityEngine.UI.Image>().material = tmpMaterial;
        }
    }

    /// <summary>
    /// 關閉或開啟某物件下的所有GraphicRaycaster
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="on"></param>
    public static void SetAllGraphicRaycaster(GameObject obj, bool on)
    {
        // GetComponentsInChildren without includeInactive covers obj itself and its active
        // descendants only, so raycasters on inactive objects keep their current state.
        GraphicRaycaster[] triggers = obj.GetComponentsInChildren<GraphicRaycaster>();
        foreach (var item in triggers)
        {
            item.enabled = on;
        }
    }

    /// <summary>
    /// 間隔行動
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="actionList"></param>
    /// <param name="seconds"></param>
    public static void ActionIntervals(GameObject obj, List<UnityAction> actionList, float seconds)
    {
        // Delays accumulate: three actions with 0.5 s run at 0.5, 1.0 and 1.5 s. They all share
        // obj's coroutine host, so StopMyAllCoroutine(obj) cancels the ones not yet run, and an
        // inactive obj schedules none.
        float setTime = 0;
        for (int i = 0; i < actionList.Count; i++)
        {
            setTime += seconds;
            RunMyCoroutine(obj, actionList[i], setTime);
        }
    }

    /// <summary>
    /// 影片播放完要做的事情
    /// </summary>
    public static UnityAction VideoEndAction = () =>
    {

    };

    /// <summary>
    /// 影片播放結束執行函式
    /// </summary>
    /// <param name="vp"></param>
    public static void VideoEndPlay(VideoPlayer vp)
    {
        // The signature matches VideoPlayer's end-of-video handler. It runs whatever
        // VideoEndAction holds when the video ends, so reassigning that field changes the
        // behaviour without subscribing again.
        VideoEndAction();
    }

    /// <summary>
    /// 以NoticeCanvas座標取得滑鼠座標
    /// </summary>
    /// <returns></returns>
    public static Vector2 GetMousePositionInUI()
    {
        // Maps the mouse from screen pixels onto a stage the size of ResolutionList[0], centred on
        // (0,0), allowing for letterbox or pillarbox bars. With a 1920×1080 stage on a 1920×1200
        // screen, the used height is 1080 with 60 px bars, and a mouse at (960, 600) maps to (0,
        // 0).
        Vector2 adjustLenthOnScreen = new Vector2(0, 0);

        float pixelWidth = GlobalValues.SETTING_PARAMETER.ResolutionList[0].Item1;//以VideoRender大小計算滑鼠座標(舞台大小)
        float pixelHeight = GlobalValues.SETTING_PARAMETER.ResolutionList[0].Item2;
        float adjustWidth = 0;
        float adjustHeight = 0;
        float realWidth = Screen.width;
        float realHeight = Screen.height;
        if ((pixelWidth / pixelHeight) - (((float)Screen.width) / Screen.height) > 0)
        {//高度要調整
            realHeight = pixelHeight * (Screen.width / pixelWidth);
            adjustHeight = (Screen.height - realHeight) / 2;
        }
        else if ((pixelWidth / pixelHeight) - (((float)Screen.width) / Screen.height) < 0)
        {//寬度要調整
            realWidth = pixelWidth * (Screen.height / pixelHeight);
            adjustWidth = (Screen.width - realWidth) / 2;
        }
        Vector3 nowMousePosition = new Vector3(((Input.mousePosition.x - adjustWidth) / realWidth) * (pixelWidth) - (pixelWidth / 2), ((Input.mousePosition.y - adjustHeight) / realHeight) * (pixelHeight) - (pixelHeight / 2), 0);
        return new Vector2(nowMousePosition.x, nowMousePosition.y);
    }

    /// <summary>
    /// 釋放不能用到的Adressable資料
    /// </summary>
    public static void ReleaseNotUseAddressableData()
    {

        // Releases every asset handle and location handle recorded by LoadAddressableListRes.
        for (int i = 0; i < GameObjs.LoadTaskList.Count; i++)
        {
            Addressables.Release(GameObjs.LoadTaskList[i]);
        }

        for (int i = 0; i < GameObjs.LoadTasHandleList.Count; i++)
        {
            Addressables.Release(GameObjs.LoadTasHandleList[i]);
        }

        // GC.Collect forces a full, blocking collection, which can cause a visible frame hitch.
        System.GC.Collect();//啟動手動回收
    }

    /// <summary>
    /// 檢查遊戲結束與否執行
    /// </summary>
    public static void CheckGameOverLoseHandle()
    {
        // When the fight data marks a game over, the configured game-over AVG runs first and
        // leaves the fight from its callback. Otherwise the fight is left at once through the same
        // callback, given the manager's transform.
        UnityAction<Transform> loseAction = (tra) =>
        {
            GameValues.FightManager.LeaveFunction();
        };

        if (GameValues.NowFightData.IsGameOver)//有設定遊戲結束執行動作
        {
            GameValues.FightManager.avgManager.CheckAVGIDAndExexute(AVG_PARAMETER.FIGHT_GAME_OVER_AVG_ID,
                loseAction, "執行戰鬥失敗有填表的AVG:");
        }
        else
        {
            loseAction(GameValues.FightManager.CachedTransform());
        }
    }

    /// <summary>
    /// 關閉Audio
    /// </summary>
    /// <param name="Kind"></param>
    /// <param name="Name"></param>
    public static void AudioClose(string Kind, string Name)
    {
        // Stops every Soundy controller under the manager whose current clip has this name, not
        // just the first one found.
        foreach (Transform gameObjTrans in SoundyManager.Instance.transform)
        {
            SoundyController tmpController = gameObjTrans.GetComponent<SoundyController>();
            if (tmpController != null && tmpController.AudioSource.clip.name == Name)
            {
                tmpController.Stop();
            }
        }
    }

    #endregion
}
