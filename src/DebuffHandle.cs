/*
 * Brings the player's debuff count in line with the Bugs value. The band of LEVEL_DEBUFF that
 * holds Bugs gives a target count, and debuffs are added or removed at random through the base
 * class until the owned count matches it. When every debuff is owned, a game-over countdown is
 * armed, otherwise it is disarmed, and the job button is refreshed last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DebuffHandle : BuffAndDebuffHandleParent
{
    public void DebuffCheck()
    {
        int realLevel = -1;
        int debuffMaxCount = GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF.Count;
        List<PlayerHasBuffAndDeBuffListUnit> curPlayerRealDebuffList = new List<PlayerHasBuffAndDeBuffListUnit>();
        // Builds the candidate IDs 0 to count-1 and finds the band that holds Bugs, with an
        // inclusive lower bound and an exclusive upper bound. If bands overlap the last match
        // wins, and no match leaves realLevel at -1. Bugs in band 2 gives 3 debuffs.
        for (int i = 0; i < debuffMaxCount; i++)
        {
            PlayerHasBuffAndDeBuffListUnit tmpData = new PlayerHasBuffAndDeBuffListUnit();
            tmpData.ID = i;
            curPlayerRealDebuffList.Add(tmpData);
            if (GlobalValues.GameValues.PlayerData.Bugs >= GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF[i].Item1 && GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF[i].Item2)
            {
                realLevel = i;
            }
        }

        // Equal counts fall through both branches below and change nothing.
        int realDebuffCount = realLevel + 1;
        GlobalFuncs.SystemMsgAddWords("目前的Debuff個數:" + realDebuffCount.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        if (realDebuffCount > 0)
        {
            if(realDebuffCount > GlobalValues.GameValues.PlayerData.HasDebuffList.Count)
            {
                // These are the IDs the player does not yet own. The loop below then strips owned
                // IDs from the candidate list, so a random pick never repeats an owned debuff.
                List<int> playerCurDebuffList = curPlayerRealDebuffList.Select(static (x) => x.ID).Except(GlobalValues.GameValues.PlayerData.HasDebuffList.Select(static (y) => y.ID)).ToList();

                List<int> removeIDList = new List<int>();
                if (curPlayerRealDebuffList.Count != playerCurDebuffList.Count)
                {
                    for (int i = 0; i < curPlayerRealDebuffList.Count; i++)
                    {
                        if (!playerCurDebuffList.Contains(curPlayerRealDebuffList[i].ID))
                        {
                            removeIDList.Add(curPlayerRealDebuffList[i].ID);
                        }
                    }
                    while (removeIDList.Count != 0)
                    {
                        PlayerHasBuffAndDeBuffListUnit tmpData = curPlayerRealDebuffList.Find(x => x.ID == removeIDList[0]);
                        if (tmpData != null)
                        {
                            curPlayerRealDebuffList.Remove(tmpData);
                            removeIDList.RemoveAt(0);
                        }
                        else
                        {
                            Debug.Log("break");
                            break;
                        }
                    }
                }

                GlobalFuncs.SystemMsgAddWords("隨機新增Debuff,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                int addCount = realDebuffCount - GlobalValues.GameValues.PlayerData.HasDebuffList.Count;
                for (int i = 0; i < addCount; i++)
                {
                    // Each pick is removed from the candidates, so no ID is chosen twice in one
                    // call.
                    int index = UnityEngine.Random.Range(0, curPlayerRealDebuffList.Count);
                    int debuffID = curPlayerRealDebuffList[index].ID;
                    curPlayerRealDebuffList.RemoveAt(index);
                    Add(debuffID, false);
                }
            }
            else if(realDebuffCount < GlobalValues.GameValues.PlayerData.HasDebuffList.Count)
            {
                GlobalFuncs.SystemMsgAddWords("隨機刪除Debuff,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                int removeCount = GlobalValues.GameValues.PlayerData.HasDebuffList.Count - realDebuffCount;
                for (int i = 0; i < removeCount; i++)
                {
                    // RemoveAt drops the data entry immediately, so each draw uses the shrunk
                    // count.
                    int index = UnityEngine.Random.Range(0, GlobalValues.GameValues.PlayerData.HasDebuffList.Count);
                    RemoveAt(index, false);
                }
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("Debuff全清空,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // Image-only removals leave DataList untouched while the loop runs, and the list is
            // then cleared in one step.
            for (int i = 0; i < ListTra.childCount; i++)
            {
                RemoveAt(0, true);
            }
            GlobalValues.GameValues.PlayerData.HasDebuffList.Clear();
        }

        //如果Debuff滿了，啟動倒數GameOver的功能
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Count >= debuffMaxCount)
        {
            GlobalFuncs.SystemMsgAddWords("Debuff全滿開始要啟動倒數GameOver:\n" + GlobalValues.DEBUFF_PARAMETER.GAMEOVER_TURN.ToString() + "回合", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // A countdown that is already running is not restarted, since -1 means no countdown.
            if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown == -1)
            {
                GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown = GlobalValues.DEBUFF_PARAMETER.GAMEOVER_TURN;
            }
        }
        else
        {
            // Falling below the full count disarms the countdown.
            if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown != -1)
            {
                GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown = -1;
            }
        }

        GlobalFuncs.CheckJobBtn();
    }
}
