/*
 * Drives one job button on the job panel. Start caches the button, its resting sprite and the
 * JobPanel, and works out btnIndex, the slot in GlobalValues.GameValues.JobDataArr that this
 * button stands for. OnBtn stores that index as PlayerJobIndex. In custom mode it also swaps every
 * unit's sprite so only the pressed one shows its selected sprite. If the player holds the job, it
 * then fills each detail widget of the panel from the job data and the player's stats;
 * JobDoExecute later reads PlayerJobIndex and calls ResetNormalSprite on the chosen unit.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BtnJobUnitCtrl : BtnCtrlParent
{

    /// <summary>
    /// Resolved in Start from the JobPanel entry of JobPanelObjsDict; OnBtn reads its is_custom
    /// flag, so OnBtn must not run before Start.
    /// </summary>
    private JobPanel thisPanel;
    /// <summary>
    /// Set only in custom mode, to the panel's custom_create_units; it stays null otherwise, and
    /// only the custom branch of OnBtn reads it.
    /// </summary>
    private GameObject[] btnGroupObjArr;
    /// <summary>
    /// Index into JobDataArr for this button; it is written to PlayerJobIndex and used for every
    /// job lookup in OnBtn.
    /// </summary>
    private int btnIndex;

    /// <summary>
    /// The button's resting sprite. Start overwrites it with the sprite the Image shows at startup,
    /// and OnBtn reads this field on sibling buttons to remove their highlight.
    /// </summary>
    [SerializeField]
    private Sprite normalSprite;
    private Button thisBtn;
    /// <summary>
    /// Returns the sprite the button's Image shows right now, or null before Start has cached the
    /// Button.
    /// </summary>
    public Sprite GetThisBtnSprite()
    {
        Sprite tmp = null;

        if (thisBtn != null)
        {
            tmp = thisBtn.image.sprite;
        }

        return tmp;
    }

    /// <summary>
    /// Falls back to this object's Image sprite when nothing has been captured yet, so it also
    /// works before Start; after that the cached value is returned unchanged.
    /// </summary>
    public Sprite GetNormalSprite()
    {
        if (normalSprite == null)
        {
            normalSprite = this.gameObject.GetComponent<Image>().sprite;
        }

        return normalSprite;
    }

    /// <summary>
    /// Must run before OnBtn or ResetNormalSprite. In custom mode the index is the position of this
    /// button's parent in custom_create_units, so that array must be ordered like JobDataArr; a
    /// parent missing from it gets -1 from Array.IndexOf. Otherwise the sibling index is used, so
    /// the third child gets 2.
    /// </summary>
    void Start()
    {
        thisBtn = CachedGameObject().GetComponent<Button>();
        // Captured here so the highlight applied in OnBtn can later be undone.
        normalSprite = thisBtn.image.sprite;
        thisPanel = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>();

        if (thisPanel.is_custom)
        {
            btnIndex = System.Array.IndexOf(thisPanel.custom_create_units, this.CachedTransform().parent.gameObject);
            btnGroupObjArr = thisPanel.custom_create_units;
        }
        else
        {
            btnIndex = this.CachedTransform().GetSiblingIndex();
        }
    }


    /// <summary>
    /// Puts back the sprite captured in Start; JobDoExecute calls this on the chosen unit once the
    /// job runs.
    /// </summary>
    public void ResetNormalSprite()
    {
        CachedGameObject().GetComponent<Button>().image.sprite = normalSprite;
    }


    public override void OnBtn()
    {
        // Published before anything else because the point bonus further down reads the job
        // through PlayerJobIndex rather than btnIndex.
        GlobalValues.GameValues.PlayerJobIndex = btnIndex;

        if (thisPanel.is_custom)
        {
            // Walks every unit: the one whose slot equals the new PlayerJobIndex gets its selected
            // sprite, and all others get their own normalSprite. Each unit's Button object must
            // also carry a BtnJobUnitCtrl, since that component's field is read directly.
            for (int i = 0; i < btnGroupObjArr.Length; i++)
            {
                var tmp = btnGroupObjArr[i].GetComponentInChildren<Button>();

                if (tmp != null)
                {
                    if (tmp.image != tmp.spriteState.disabledSprite)
                    {
                        if (i == GlobalValues.GameValues.PlayerJobIndex)
                        {
                            tmp.image.sprite = tmp.spriteState.selectedSprite;
                        }
                        else
                        {
                            tmp.image.sprite = tmp.gameObject.GetComponent<BtnJobUnitCtrl>().normalSprite;
                        }
                    }
                }
            }
        }



        // The detail view is filled only when the player's HasJobList holds a job with this ID;
        // otherwise only the highlight above changes and an error is logged.
        if (GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit => ListUnit.ID == GlobalValues.GameValues.JobDataArr[btnIndex].ID))
        {
            // The title comes from the jobinfo text table under the key "<ID>_name" in the current
            // language setting; the same table and language lookup feed the description, rate and
            // tech-type texts below.
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_Title], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.JobDataArr[btnIndex].ID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            // Forces the icon tint to opaque white so the sprite shows in its own colors.
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

            // Sprite keys are lower-cased Icon names; a missing key keeps the previous sprite and
            // only logs an error.
            if (GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.JobDataArr[btnIndex].Icon.ToLower()))
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[GlobalValues.GameValues.JobDataArr[btnIndex].Icon.ToLower()];
            }
            else
            {
                Debug.LogError("JobData ID[" + GlobalValues.GameValues.JobDataArr[btnIndex].ID.ToString() + "] Icon File[" + GlobalValues.GameValues.JobDataArr[btnIndex].Icon + "]" + "不存在於Addresssable Image");
            }

            Transform GroupAdvice = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Group_AdviceUp].transform;
            int ChildCount = GroupAdvice.childCount;
            int Target = 0;

            // Maps PassAttribute to a child of Group_AdviceUp: Strength 0, Drive 1, Calculation 2,
            // Performance 3; any other value leaves Target at 0.
            if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == "Strength")
            {
                Target = 0;
            }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == "Drive")
            {
                Target = 1;
            }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == "Calculation")
            {
                Target = 2;
            }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == "Performance")
            {
                Target = 3;
            }

            // Shows the advice view at Target and hides every other one, so Target 2 shows child 2
            // and hides 0, 1 and 3. Each child needs a UIView somewhere below it.
            for (int i = 0; i < ChildCount; i++)
            {
                UIView UIV = GroupAdvice.GetChild(i).GetComponentInChildren<UIView>();

                if (i == Target)
                {
                    UIV.Show(false);
                }
                else
                {
                    UIV.Hide(false);
                }
            }

            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength], GlobalValues.GameValues.JobDataArr[btnIndex].NeedStrength.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive], GlobalValues.GameValues.JobDataArr[btnIndex].NeedDrive.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation], GlobalValues.GameValues.JobDataArr[btnIndex].NeedCalculation.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance], GlobalValues.GameValues.JobDataArr[btnIndex].NeedPerformance.ToString(), false, false);

            // Each requirement turns cyan when the player's stat meets or exceeds it and red
            // otherwise; NeedStrength 10 with Strength 10 is cyan, and with Strength 9 it is red.
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedStrength <= GlobalValues.GameValues.PlayerData.Strength)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength].GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength].GetComponent<TextMeshProUGUI>().color = new Color(1f, 0f, 0f);
            }

            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedDrive <= GlobalValues.GameValues.PlayerData.Drive)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive].GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive].GetComponent<TextMeshProUGUI>().color = new Color(1f, 0f, 0f);
            }

            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedCalculation <= GlobalValues.GameValues.PlayerData.Calculation)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation].GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation].GetComponent<TextMeshProUGUI>().color = new Color(1f, 0f, 0f);
            }

            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedPerformance <= GlobalValues.GameValues.PlayerData.Performance)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance].GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance].GetComponent<TextMeshProUGUI>().color = new Color(1f, 0f, 0f);
            }

            // The skill panel is activated before updateNewData is called on it.
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].SetActive(true);
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().updateNewData();

            if (!GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].activeSelf)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].SetActive(true);
            }

            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Description], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.JobDataArr[btnIndex].ID.ToString() + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            // Restarts the typewriter effect on the new description: it is enabled and started,
            // and if it was still playing the previous text it is stopped and replayed from
            // position 0.
            var TMeffect = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Description].GetComponent<TextMeshProTypewriterEffect>();
            TMeffect.enabled = true;
            TMeffect.Start();
            TMeffect.playOnEnable = true;

            if (TMeffect.isPlaying)
            {
                TMeffect.Stop();
                TMeffect.Play(0);
                TMeffect.Start();
            }

            // Money uses the "0,0" custom format, so 12000 reads "12,000".
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_GiveMoney], string.Format("{0:0,0}", GlobalValues.GameValues.JobDataArr[btnIndex].GiveMoney), false, false);
            // Multipliers are shown as rounded percentages, so 1.25 becomes 125%.
            int MoneyBonusMulti = (int)System.Math.Round((double)JobExecute.GetMoneySkillMultiple() * 100);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.HelpSkillBonusMultiple], MoneyBonusMulti.ToString() + "%", false, false);
            int PointBonusMulti = (int)System.Math.Round(JobExecute.GetHelpSkillMultiple(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].PointSkillList, GlobalValues.JOB_PARAMETER.POINT_SKILL_MULTI_ARR) * 100);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Text_PointSkillBonusMultiple], PointBonusMulti.ToString() + "%", false, false);

            // Rate picks a text key: at or above RATE_RANK_1 gives Rate1, from RATE_RANK_2 up to
            // just below RATE_RANK_1 gives Rate2, strictly between RATE_RANK_3 and RATE_RANK_2
            // gives Rate3, and anything else, including exactly RATE_RANK_3, gives Rate0.
            float rate = JobExecute.GetRate();

            if (rate >= GlobalValues.JOB_PARAMETER.RATE_RANK_1)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate1", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            else if (rate < GlobalValues.JOB_PARAMETER.RATE_RANK_1 && rate >= GlobalValues.JOB_PARAMETER.RATE_RANK_2)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate2", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            else if (rate < GlobalValues.JOB_PARAMETER.RATE_RANK_2 && rate > GlobalValues.JOB_PARAMETER.RATE_RANK_3)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate3", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            else
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate0", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }


            // TechType is stored globally as GotJobPointTechType. It also names the player value
            // read through GetValueByString and forms the text key Text_TechType_<TechType>.
            var TechType = GlobalValues.GameValues.JobDataArr[btnIndex].TechType;
            GlobalValues.GameValues.GotJobPointTechType = TechType;
            int TechTypeStatusNow = (int)GlobalFuncs.GetValueByString(typeof(PlayerData), TechType, false, GlobalValues.GameValues.PlayerData);
            int TechTypeStatusPoint = GlobalValues.GameValues.JobDataArr[btnIndex].TechPoint;
            // The total uses TechPoint as read, before the clamp below, so only the displayed add
            // amount is capped at TechPointMax.
            int TechTypeStatusTotal = TechTypeStatusNow + TechTypeStatusPoint;

            if (TechTypeStatusPoint >= GlobalValues.GameValues.JobDataArr[btnIndex].TechPointMax)
            {
                TechTypeStatusPoint = GlobalValues.GameValues.JobDataArr[btnIndex].TechPointMax;
            }

            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Text_TechType], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Text_TechType_" + TechType, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeNow], TechTypeStatusNow.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeMax], GlobalValues.GameValues.JobDataArr[btnIndex].TechPointMax.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeAdd], TechTypeStatusPoint.ToString() + "↑", false, false);
            // Slider fills are fractions of TechPointMax: with 30 now, 20 added and a max of 100,
            // the current slider gets 0.3 and the add slider 0.5.
            GlobalFuncs.SetImageSliderValue(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeNow], ((float)TechTypeStatusNow / (float)GlobalValues.GameValues.JobDataArr[btnIndex].TechPointMax));

            GlobalFuncs.SetImageSliderValue(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeAdd], ((float)(TechTypeStatusTotal) / (float)GlobalValues.GameValues.JobDataArr[btnIndex].TechPointMax));

            // Checks whether the job's action time would run past the length of
            // ACTION_TIME_STATE_ARR plus one. With 4 slots, ActionTimeNow 3 and NeedActionTime 3,
            // the sum 6 is above 5, so only 4 - 3 + 1 = 2 is previewed, with the flag true;
            // otherwise NeedActionTime is previewed with the flag false. In both cases the preview
            // image is reverted first and redrawn 0.1 seconds later through RunMyCoroutine, and
            // the execute button is enabled with its label set.
            if ((GlobalValues.GameValues.JobDataArr[btnIndex].NeedActionTime + GlobalValues.GameValues.PlayerData.ActionTimeNow) > (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1))
            {
                GlobalFuncs.RevertActionTimeImage(false);
                UnityEngine.Events.UnityAction func = delegate ()
                {
                    GlobalFuncs.ActionTimePreview((GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow + 1), true);
                };
                GlobalFuncs.RunMyCoroutine(CachedGameObject(), func, 0.1f);
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>().interactable = true;

                TextMeshProUGUI temp = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponentInChildren<TextMeshProUGUI>();
                GlobalFuncs.SetText(temp.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Job_Btn_Execute", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
            else
            {
                GlobalFuncs.RevertActionTimeImage(false);
                UnityEngine.Events.UnityAction func = delegate ()
                {
                    GlobalFuncs.ActionTimePreview(GlobalValues.GameValues.JobDataArr[btnIndex].NeedActionTime, false);
                };
                GlobalFuncs.RunMyCoroutine(CachedGameObject(), func, 0.1f);
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>().interactable = true;
                TextMeshProUGUI temp = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponentInChildren<TextMeshProUGUI>();
                GlobalFuncs.SetText(temp.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Job_Btn_Execute", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
        }
        else
        {
            // Reached only when the player lacks the job; nothing on the panel is updated, and
            // only the ID is logged.
            if (!GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit => ListUnit.ID == GlobalValues.GameValues.JobDataArr[btnIndex].ID))
            {
                Debug.LogError("You don't have this job open,the id is:" + GlobalValues.GameValues.JobDataArr[btnIndex].ID);
            }
        }
    }
}
