/*
 * Reveals TextMeshPro text a few rich-text characters at a time through the
 * RichTextSubstringHelper length and substring calls, then runs every action queued with
 * AddFinishedFunc. PlayText stops any earlier run and then either reveals the whole string at once
 * or starts the timed coroutine.
 */
using System.Collections;
using RichTextSubstringHelper;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class UITextMeshProTypeWriter : MyMonoBehaviour
{

    private float _speed = 0.05f;
    public bool isNotWait = false;
    public float speed { get { return _speed; } set { _speed = value; } }

    private TextMeshProUGUI txt;

    private string story;
    private Coroutine runTextCoroutine;
    public int OneTypeWords = 1;

    private UnityAction finishedAction = () => { };
    void Awake()
    {
        txt = GetComponent<TextMeshProUGUI>();
        // The text present at load becomes the story and is blanked, so nothing shows before
        // PlayText runs.
        story = txt.text;
        txt.text = "";
    }

    /// <summary>
    /// 讓文字執行打字機動態效果
    /// </summary>
    /// <param name="text"></param>
    public void PlayText(string text)
    {
        // 設定字體

        txt.font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        // 二次設定開場
        if (runTextCoroutine != null)
        {
            StopCoroutine(runTextCoroutine);
            runTextCoroutine = null;
        }
        txt.text = "";
        story = text;
        if (isNotWait == true)
        {
            NotWaitRunText();
        }
        else
        {
            // Any earlier run is stopped above, so only one coroutine writes to the text.
            runTextCoroutine = StartCoroutine(RunText());
        }

    }

    public void AddFinishedFunc(UnityAction addFinishedAction)
    {
        // Actions accumulate and are not cleared after a run, so they fire again on later PlayText
        // calls until clearAction resets them.
        finishedAction += addFinishedAction;
    }

    /// <summary>
    /// 出清文本動作器
    /// </summary>
    public void clearAction()
    {
        finishedAction = () => { };
    }

    /// <summary>
    /// 循環動作器
    /// </summary>
    /// <returns></returns>
    // 動態顯示文字內容
    IEnumerator RunText()
    {
        int count = story.RichTextLength();

        for (int i = OneTypeWords; i <= count; i += OneTypeWords)
        {
            txt.text = story.RichTextSubString(i);
            yield return new WaitForSeconds(speed);
        }
        // This covers the remainder when the length is not a multiple of the step: a length of 7
        // with a step of 3 shows 3, then 6, then 7.
        if (count % OneTypeWords != 0)
        {
            txt.text = story.RichTextSubString(count);
        }
        GlobalFuncs.ErrorLog("message[" + txt.text + "] will run finishdAction");
        finishedAction();
    }

    private void NotWaitRunText()
    {

        // Each substring overwrites the last within a single frame, so only the full text is ever
        // seen before the actions run.
        int count = story.RichTextLength();
        for (int i = 1; i <= count; i++)
        {
            txt.text = story.RichTextSubString(i);
        }
        finishedAction();
    }
}
