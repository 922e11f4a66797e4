/*
 * Resolves one attempt at the player's selected job, JobDataArr[PlayerJobIndex], and computes the
 * skill-based money and point multipliers for it. JobResultCheck gets a success chance from
 * GetRate and rolls against it. On failure it adds bugs and clears PlayerJobAllGood. On success it
 * records the job's money and tech points, raises the job's success count and clears
 * PlayerJobAllBad. GetRate and the multiplier helpers are static and read shared GlobalValues
 * state, so PlayerJobIndex must point at the intended job before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using static GlobalValues.JOB_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.DEBUFF_PARAMETER;
public class JobExecute : PlayerActionExecuteAbstract
{
    public JobExecute()
    {
        // Plugs the job-specific executor into the base class's playerActionDoExecute slot.
        playerActionDoExecute = new JobDoExecute();
    }
    /// <summary>
    /// 檢查玩家做工作結果成功機率，扣bug或加獎勵
    /// </summary>
    /// <returns>回傳工作是否成功</returns>
    public bool JobResultCheck()
    {
        bool YorN = false;
        JobData thisJobData = GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex];
        float rate = GetRate();
        GlobalFuncs.SystemMsgAddWords("總結目前玩家執行該工作成功率" + rate.ToString(),SYSYEM_MSG_ENUM.NOTHING);
        // Random.Range with float bounds can return either end and the test is <=, so a rate of 1
        // always succeeds, and a rate of 0 still succeeds on a roll of exactly 0.
        if (UnityEngine.Random.Range(0f, 1f) <= rate)
        {
            YorN = true;
        }
        
        if (!YorN)
        {
            // This method only clears PlayerJobAllGood and PlayerJobAllBad and never sets them: a
            // failure clears the first and a success clears the second.
            GlobalValues.GameValues.PlayerJobAllGood = false;
            GlobalValues.GameValues.PlayerData.Bugs += GlobalValues.JOB_PARAMETER.JOB_FAIL_ADD_BUG;
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1]);
            GlobalFuncs.SystemMsgAddWords("工作失敗,變化(" + GlobalValues.JOB_PARAMETER.JOB_FAIL_ADD_BUG.ToString() + ")點bug", SYSYEM_MSG_ENUM.NOTHING);
        }
        else
        {
            GlobalValues.GameValues.PlayerJobAllBad = false;
            // thisGotMoney and thisGotPoint hold only this roll's reward, while GotJobMoneyNow and
            // GotJobPointNow below add it to running totals, so repeated successes accumulate
            // there.
            GlobalValues.GameValues.thisGotMoney= thisJobData.GiveMoney;
            GlobalValues.GameValues.thisGotPoint = thisJobData.TechPoint;
            GlobalFuncs.SystemMsgAddWords("工作成功,獲得+" + GlobalValues.GameValues.thisGotMoney + "金錢(實際還沒獲得)", SYSYEM_MSG_ENUM.NOTHING);
            // Finds the player's own record of this job by ID to count successes; Find yields null
            // when no entry matches, so the job has to be in HasJobList.
            PlayerHasJobUnit thisJob = GlobalValues.GameValues.PlayerData.HasJobList.Find(ListUnit=> ListUnit.ID == thisJobData.ID);
            thisJob.GoodTime += 1;
            GlobalFuncs.SystemMsgAddWords("該項工作目前累積成功次數"+thisJob.GoodTime, SYSYEM_MSG_ENUM.NOTHING);
            GlobalValues.GameValues.GotJobMoneyNow += GlobalValues.GameValues.thisGotMoney;
            GlobalValues.GameValues.GotJobPointNow += GlobalValues.GameValues.thisGotPoint;
            GlobalFuncs.ShowAllPlayerData();
        }
        return YorN;
    }
    /// <summary>
    /// 透過玩家屬性和工作需求屬性計算工作成功機率
    /// </summary>
    /// <returns>回傳工作玩家成功機率</returns>
    public static float GetRate()
    {
        float _rate = 0.0f;
        JobData thisJobData = GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex];
        string passAttributes = thisJobData.PassAttribute;
        float tempBaseRate = 0 ;
        // The fixed base rate is granted only when all four stats meet the job's needs; missing
        // any one leaves the base at 0, while the attribute and buff terms still apply.
        if (GlobalValues.GameValues.PlayerData.Strength >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedStrength
    && GlobalValues.GameValues.PlayerData.Drive >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedDrive
    && GlobalValues.GameValues.PlayerData.Calculation >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedCalculation
    && GlobalValues.GameValues.PlayerData.Performance >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedPerformance)
        {
            GlobalFuncs.SystemMsgAddWords("玩家有符合所有屬性的基本成功率:" + RATE_JOB_CHECK_GOOD_BASE.ToString(), SYSYEM_MSG_ENUM.NOTHING);
            tempBaseRate = RATE_JOB_CHECK_GOOD_BASE;
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("玩家沒有符合所有屬性", SYSYEM_MSG_ENUM.NOTHING);
        }
        // PassAttribute names a player property, and the requirement is read from the job property
        // with the same name prefixed by "Need"; both values are unboxed to int, so both
        // properties must exist and be ints.
        int playerVal = (int)GlobalValues.GameValues.PlayerData.GetType().GetProperty(passAttributes).GetValue(GlobalValues.GameValues.PlayerData);
        int jobVal = (int)thisJobData.GetType().GetProperty("Need"+passAttributes).GetValue(thisJobData);
        // The bonus grows with how far the player is above the requirement and turns negative
        // below it; a larger RateVar1 flattens it for that job.
        float tempPassAttributeRate = (playerVal - jobVal)* RATE_JOB_CHECK_GOOD_PASS_ATTR / GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].RateVar1;
        GlobalFuncs.SystemMsgAddWords("玩家指定屬性加成成功率:(" + playerVal+ "-"+ jobVal+ ")*"+ RATE_JOB_CHECK_GOOD_PASS_ATTR+"(RATE_JOB_CHECK_GOOD_PASS_ATTR)/"+GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].RateVar1 + "(RateVar1)="+tempPassAttributeRate, SYSYEM_MSG_ENUM.NOTHING);
        GlobalFuncs.SystemMsgAddWords("玩家buff機率:" + RATE_JOB_CHECK_GOOD_BUFF.ToString(), SYSYEM_MSG_ENUM.NOTHING);

        float tempVal = tempBaseRate + tempPassAttributeRate + RATE_JOB_CHECK_GOOD_BUFF;
        // Owning the debuff with ID 0 subtracts JOB_DOWN_RATE from the summed rate.
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Find(x => x.ID == 0)!=null)
        {
            GlobalFuncs.SystemMsgAddWords("玩家因為不穩定所以降低了機率:" + JOB_DOWN_RATE.ToString(), SYSYEM_MSG_ENUM.NOTHING);
            tempVal -= JOB_DOWN_RATE;
        }
        // The cap is applied before the floor at 0, so a sum of -0.2 returns 0 and a sum above
        // RATE_JOB_CHECK_GOOD_MAX returns that maximum.
        if(tempVal >= RATE_JOB_CHECK_GOOD_MAX)
        {
            tempVal = RATE_JOB_CHECK_GOOD_MAX;
        }
        _rate = tempVal;
        if (_rate < 0)
            _rate = 0;
        return _rate;
    }
    /// <summary>
    /// 得到該skill傷害工作數值倍數(技能對於值的加成併乘算)
    /// </summary>
    /// <param name="HelpSkillList">所有欲檢查的被動技能or需要乘算的技能ID陣列</param>
    /// <param name="multiArr">欲檢查的最大倍數陣列</param>
    public static float GetHelpSkillMultiple(List<string> HelpSkillList, float[] multiArr)
    {
        float _totalMultiple = 0;//總加成倍數
        for (int i = 0; i < HelpSkillList.Count; i++)//HelpSkillList每一行以or分隔技能ID，玩家每擁有其中一個技能或被動就加一次該行倍數
        {
            int[] conditionSkillIDList = null;
            try
            {
                // The split ignores case, and int.Parse accepts surrounding spaces, so "3or7" and
                // "3 OR 7" both give {3, 7}; any other text, including an empty entry, throws and
                // is caught below.
                conditionSkillIDList = Regex.Split(HelpSkillList[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                // A malformed line is logged as an error and contributes 0 instead of aborting the
                // whole sum.
                conditionSkillIDList = new int[] { };
                string tempStr = e.ToString() + "\nJobData裡ID為[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID + "]的技能加成資料格式有誤[可能or或&間輸入了非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(tempStr, SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tempStr);
            }
            float tempMultiMax = 0;//同行內加成倍數
            for (int j = 0; j < conditionSkillIDList.Length; j++)
            {
                if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(conditionSkillIDList[j]) || GlobalValues.GameValues.PlayerData.HasPassiveSkillList.Contains(conditionSkillIDList[j]))
                {
                    // Each owned ID adds that line's multiplier, so multiArr needs an entry for
                    // every HelpSkillList index. For example, line "3or7" with multiArr[i] = 0.5
                    // gives 1.0 if both skills are owned and 0.5 if one is. An ID found in both
                    // skill lists counts once.
                    tempMultiMax += multiArr[i];
                }
            }
            _totalMultiple += tempMultiMax;
        }
        return _totalMultiple;
    }
    /// <summary>
    /// 寫回玩家獲取點數
    /// </summary>
    public static float GetPointSkillMultiple()
    {
        // Unlike the money variant, the point multiplier is returned unrounded.
        return GetHelpSkillMultiple(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].PointSkillList, GlobalValues.JOB_PARAMETER.POINT_SKILL_MULTI_ARR);
    }
    /// <summary>
    /// 得到工作獲取金錢
    /// </summary>
    public static int GetMoneySkillMultiple()
    {
        // Math.Round rounds halves to even by default, so a total of 2.5 becomes 2 and 3.5 becomes
        // 4.
        return (int)Math.Round(GetHelpSkillMultiple(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].MoneySkillList,GlobalValues.JOB_PARAMETER.MONEY_SKILL_MULTI_ARR));
    }
}
