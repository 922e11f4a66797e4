/*
 * Dialogue log panel that lists each AVGLogList entry as a unit showing the speaker name and line
 * text, plus a sound button shown only when the entry has sounds. When IsAVGLog is set, enabling
 * the panel stops fast-forward and auto-play, syncs their toggles, allows right-click cancel and
 * sets the global IsAVGLog flag; disabling it turns both flags off again. After each rebuild the
 * list is scrolled to the bottom a moment later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogPanel : CreateListParent
{
    private ScrollRect scroll;
    /// <summary>
    /// False skips the AVG state changes on enable and disable, leaving only the list rebuild and
    /// the scroll.
    /// </summary>
    public bool IsAVGLog = true;
    private CanvasGroup canvasGroup;
    public override void Awake()
    {
        base.Awake();
        // scroll_rect_obj is a base-class field, read here through this same component.
        scroll = CachedGameObject().GetComponent<LogPanel>().scroll_rect_obj.GetComponent<ScrollRect>();
        canvasGroup = CachedGameObject().GetComponentInChildren<CanvasGroup>();
    }
    private void initData()
    {
        commonInitData(GlobalValues.GameValues.AVGLogList.Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable unit = new Hashtable();
        unit.Add("TextMesh_name", GlobalValues.GameValues.AVGLogList[index].Name);
        unit.Add("TextMesh_dialogue", GlobalValues.GameValues.AVGLogList[index].Talk);
        // The sound button is shown exactly when BtnAVGLogSound would find sounds to play for this
        // entry.
        if(GlobalValues.GameValues.AVGLogList[index].SoundyDict.Count != 0)
        {
            unit.Add("Active_Btn_Sound", true);
        }
        else
        {
            unit.Add("Active_Btn_Sound", false);
        }
        unit_lists_data.Add(unit);
    }

    protected override void OnEnable()
    {
        if(IsAVGLog)
        {
            // 允許右鍵取消
            GlobalValues.GameValues.isCouldRightClick = true;


            // 快轉相關到關閉
            GlobalValues.GameValues.BtnFastForwardOn = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
            // 自動播放關閉
            GlobalValues.GameValues.IsAutoPlay = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;

            GlobalValues.GameValues.IsAVGLog = true;
        }
        updateNewData();

        base.OnEnable();
    }

    private void OnDisable()
    {
        if(IsAVGLog)
        {
            // 恢復右鍵
            GlobalValues.GameValues.isCouldRightClick = false;

            GlobalValues.GameValues.IsAVGLog = false;
        }
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();



        // 稍後捲動到log最底端
        UnityEngine.Events.UnityAction do20 = () =>
        {
            scroll.verticalNormalizedPosition =0;
        };
        // Any pending scroll from an earlier rebuild is stopped so only one runs. After 0.01 s it
        // sets verticalNormalizedPosition to 0, which is the bottom of the list.
        GlobalFuncs.StopMyAllCoroutine(CachedGameObject());
        GlobalFuncs.RunMyCoroutine(CachedGameObject(), do20,0.01f);
    }
}
