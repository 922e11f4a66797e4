/*
 * Drives the job list panel. Each time the panel is enabled, it resets the job description area to
 * placeholders, rebuilds one hashtable of display flags per JobDataArr entry into unit_lists_data,
 * and then calls setAllData. Whether a job appears owned, locked, hidden or as an unknown slot is
 * decided in a single pass over JobDataArr. A flag carried across consecutive entries drives that
 * pass, so the array's order by LV shapes the result. JobSkillMouseOverEvent shows a floating job
 * skill description chosen by its sibling position, but only while the panel's view is neither
 * hiding, hidden nor showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.JOB_PARAMETER;
public class JobPanel : CreateListParent
{
    //處理玩家更動工作不存檔時，離開Panel後，換回預設顯示

    public override void Awake()
    {
        base.Awake();
    }
    private void initData()
    {
        #region 將離開工作欄位時，滑鼠點那的按鈕圖示改回暗抖
        // The unit is taken from custom_create_units at PlayerJobIndex, which relies on those
        // units following JobDataArr order; its sprite is reset only when one is set and differs
        // from the normal sprite.
        BtnJobUnitCtrl LastClickBtn= GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponentInChildren<BtnJobUnitCtrl>();
        if (LastClickBtn.GetThisBtnSprite() != null && LastClickBtn.GetThisBtnSprite() != LastClickBtn.GetNormalSprite())
        {
            LastClickBtn.ResetNormalSprite();
        }
        #endregion 
        // The tip button's hidden state is written to PlayerData.SetActiveDict as well as applied
        // to the object, so it is kept with the player data and not only in the scene.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Job_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Job_Tip].SetActive(false);
        //以下重置欄位
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_Title], "—");
        // Alpha 0 makes the job icon invisible while leaving the Image component in place.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength], "—");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive], "—");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation], "—");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance], "—");
        // The four requirement labels are set to cyan (0, 1, 1) along with their dash text.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        Transform Group_AdviceUp = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Group_AdviceUp].transform;
        // Every child of Group_AdviceUp is deactivated; the count is read once, since deactivating
        // children does not change it.
        int Group_AdviceUp_Count = Group_AdviceUp.childCount;
        for (int i=0; i< Group_AdviceUp_Count; i++)
        {
            Group_AdviceUp.GetChild(i).gameObject.SetActive(false);
        }
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Type].SetActive(false);
        //二職業核心屬性說明
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_HelpSkillDes_Option_HelpSkill_Des].SetActive(false);
        // The money and both skill multiplier texts return to the dash placeholder, and the tech
        // type readouts return to empty text, zero values, "0↑" and empty sliders.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_GiveMoney].GetComponent<TMPro.TextMeshProUGUI>().text="—";
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.HelpSkillBonusMultiple].GetComponent<TMPro.TextMeshProUGUI>().text="—";
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Text_PointSkillBonusMultiple].GetComponent<TMPro.TextMeshProUGUI>().text="—";
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Text_TechType], "");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeNow], "0");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeMax], "0");
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Number_TechTypeAdd], "0↑");
        GlobalFuncs.SetImageSliderValue(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeNow],0f);
        GlobalFuncs.SetImageSliderValue(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeAdd],0f);
        //父物件
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.TitleUIViewObj].SetActive(true);
        // The title view is activated and shown while the description view is deactivated.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.TitleUIViewObj].GetComponent<Doozy.Engine.UI.UIView>().Show(true);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].SetActive(false);
        
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate].GetComponent<TMPro.TextMeshProUGUI>().text = "—";
        // The execute button is disabled and its label is re-read from the UIText table in the
        // current language; text tables are looked up by lower-case keys.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>().interactable = false;
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponentInChildren<TMPro.TextMeshProUGUI>().gameObject, GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage(("Job_Btn_Execute").ToString(), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        // Rebuilt from scratch on each call, one hashtable per JobDataArr entry in the same order.
        unit_lists_data = new List<Hashtable>();

        int jobLengh = GlobalValues.GameValues.JobDataArr.Length;
        bool NowhasJob = true;
        // PreJobHasAllGot carries across iterations: it turns true at the first unowned LV 1 job
        // and back to false at the next unowned LV 3 job. For example, LV 1 owned followed by
        // unowned LV 2, LV 3, LV 1, LV 2, LV 3 gives visible, locked, locked, hidden, hidden, and
        // hidden with unknown shown.
        bool PreJobHasAllGot = false;
        for (int jobI = 0; jobI < jobLengh; ++jobI)
        {
            Hashtable _tempList = new Hashtable();
            Hashtable _tempUnitList = new Hashtable();
            // Each title is the localized JobInfo text keyed by the job ID plus "_type".
            _tempList.Add("textMesh_title", GlobalValues.GameObjs.TextTableResLoadDic[("JobInfo").ToLower()].GetFieldTextForLanguage((GlobalValues.GameValues.JobDataArr[jobI].ID.ToString() + "_type").ToString(), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
            // Owned jobs, matched by ID, are always interactable and unlocked, and only LV 1 rows
            // show icon, title and background; this branch leaves PreJobHasAllGot unchanged.
            if (GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit => ListUnit.ID == GlobalValues.GameValues.JobDataArr[jobI].ID))
            {
                _tempList.Add("active_Group_Btn_Lv" + GlobalValues.GameValues.JobDataArr[jobI].LV, true);
                if (GlobalValues.GameValues.JobDataArr[jobI].LV == 1)
                {
                    _tempList.Add("active_Image_JobIcon", true);
                    _tempList.Add("active_textMesh_title", true);
                    _tempList.Add("active_Images_bg", true);
                }
                else
                {
                    _tempList.Add("active_Image_JobIcon", false);
                    _tempList.Add("active_textMesh_title", false);
                    _tempList.Add("active_Images_bg", false);
                }
                _tempUnitList.Add("unitInteractable", true);
                _tempUnitList.Add("active_Image_TabLock", false);
                _tempList.Add("active_unkown", false);
            }else
            if ((!PreJobHasAllGot))
            {
                if(GlobalValues.GameValues.JobDataArr[jobI].LV == 1)
                {
                    PreJobHasAllGot = true;
                }
                // Only the LV 1 job that just raised the flag enters here; it is hidden without a
                // lock and gets no unitInteractable or active_unkown key.
                if (PreJobHasAllGot)
                {
                    _tempList.Add("active_Group_Btn_Lv" + GlobalValues.GameValues.JobDataArr[jobI].LV, false);//必要，因為給有技能的工作計算需求時會需要lock下一個工作的職業目錄
                    _tempList.Add("active_Image_JobIcon", false);
                    _tempList.Add("active_textMesh_title", false);
                    _tempUnitList.Add("active_Image_TabLock", false);
                    _tempList.Add("active_Images_bg", false);
                }
                else
                {
                    // A locked tab stays visible in its level group but cannot be clicked and
                    // shows the lock image.
                    _tempUnitList.Add("unitInteractable", false);
                    _tempUnitList.Add("active_Image_TabLock", true);
                    _tempList.Add("active_Group_Btn_Lv" + GlobalValues.GameValues.JobDataArr[jobI].LV, true);//必要，因為給有技能的工作計算需求時會需要lock下一個工作的職業目錄
                    _tempList.Add("active_unkown", false);
                    if (GlobalValues.GameValues.JobDataArr[jobI].LV == 1)
                    {
                        _tempList.Add("active_Image_JobIcon", true);
                        _tempList.Add("active_Images_bg",false);
                        _tempList.Add("active_textMesh_title", false);
                    }
                    else
                    {
                        _tempList.Add("active_Image_JobIcon", false);
                        _tempList.Add("active_Images_bg",false);
                        _tempList.Add("active_textMesh_title", false);
                    }
                }
            }
            else
            {
                // While the flag is true, every unowned job is hidden and non-interactable; an LV
                // 3 job also clears the flag and turns on the unknown marker.
                _tempList.Add("active_Group_Btn_Lv" + GlobalValues.GameValues.JobDataArr[jobI].LV, false);
                _tempList.Add("active_Image_JobIcon", false);
                _tempList.Add("active_textMesh_title", false);
                _tempUnitList.Add("unitInteractable", false);
                _tempList.Add("active_Images_bg", false);
                if (GlobalValues.GameValues.JobDataArr[jobI].LV == 3)
                {
                    PreJobHasAllGot = false;
                    _tempList.Add("active_unkown", true);
                }
            }

            // The per-unit flags are nested under "Group_Btn_Lv" plus the job's LV, the same
            // suffix as the active_Group_Btn_Lv flag. Hashtable.Add throws on a duplicate key, and
            // each branch adds every key at most once.
            _tempList.Add("Group_Btn_Lv" + GlobalValues.GameValues.JobDataArr[jobI].LV, _tempUnitList);
            unit_lists_data.Add(_tempList);
        }
    }
    /// <summary>
    /// Data is rebuilt before base.OnEnable runs, so fresh unit_lists_data is in place by then.
    /// </summary>
    protected override void OnEnable()
    {
        updateNewData();
        base.OnEnable();
    }
    /// <summary>
    /// initData runs first so unit_lists_data is rebuilt before setAllData.
    /// </summary>
    public void updateNewData ()
    {
        initData();
        setAllData();
    }
}
//MouseOver技能介紹(Floating Text)
public class JobSkillMouseOverEvent : MouseOverTipEvent, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IEventSystemHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    //CreateList之子物件JobSkillMouseOverEvent
    int index;
    /// <summary>
    /// Found once in Start; index is this object's sibling position, so the Nth child shows
    /// JobSkillDesList[N].
    /// </summary>
    Doozy.Engine.UI.UIView PanelUIView;
    void Start()
    {
        index = CachedTransform().GetSiblingIndex();
        PanelUIView= GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponentInChildren<Doozy.Engine.UI.UIView>();
    }
    public  override void OnMouseEnter()
    {
        // The tooltip is suppressed while the panel view is hiding, hidden or still showing, and
        // when JobSkillDesList has no entry at this index.
        if(!PanelUIView.IsHiding && !PanelUIView.IsHidden && !PanelUIView.IsShowing  && GlobalValues.GameValues.JobSkillDesList.Count > index)
        {
            content = GlobalValues.GameValues.JobSkillDesList[index];
            // The line count sets a vertical offset: up to 10 lines gives none, otherwise 10 +
            // 10*(c/10) with integer division, so 11 lines give 20 and 25 lines give 30.
            int c=((string)GlobalValues.GameValues.JobSkillDesList[index]).Split('\n').Length;
            if (c <= 10)
            {
                DeltaPos = new Vector2(0,0);
            }
            else
            {
                DeltaPos = new Vector2(0, 10+10*(c/10));
            }
            // The base handler runs only after content and DeltaPos are set for this entry.
            base.OnMouseEnter();
        }
    }
    /// <summary>
    /// The pointer handlers route UI event-system enter and exit to the same OnMouseEnter and
    /// OnMouseExit logic.
    /// </summary>
    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        OnMouseEnter();
    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        OnMouseExit();
    }

}
