/*
 * Animates a bar to an integer value between 0 and MaxValue, either through Image.fillAmount or by
 * moving the local x from -RealWidth (empty) to 0 (full). SetValue starts the RunSlider coroutine
 * when the object is active in the hierarchy. When it is inactive, SetValue sets the final state
 * at once. RealWidth and MaxValue are set in Start, so position mode relies on Start having run
 * before the first SetValue.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using GlobalValues;

/// <summary> 控制 視聽 音樂類型 移動Slider </summary>
public class MoveSliderControl : MyMonoBehaviour
{
    private int oValue = 0;
    public bool isUseImageFillAcount = false;
    /// <summary> 數值最大要為多少</summary>
    public int MaxValue;
    /// <summary> 設定按鈕的目標數值</summary>
    private int goalValue;
    /// <summary> 移動速率要多少</summary>
    private float _Speed = 0.01f;
    public float Speed
    {
        get { return _Speed; }
        set { _Speed = value; }
    }
    /// <summary> 每一次跳indexUnit格</summary>
    public int indexUnit = 1;
    private bool isEnabled = false;
    private int nowValue = 0;
    void Start()
    {
        // Overwrites any value set in the inspector.
        MaxValue = GAME_PARAMETER.ATTR_MOVE_SLIDER_VALUE_MAX;
        if (isInit == false)
        {
            isInit = true;
            rectTra = this.CachedGameObject().GetComponent<RectTransform>();
            // The starting horizontal offset becomes the travel width, so the initial layout
            // position defines the range of the bar.
            RealWidth = Math.Abs(rectTra.anchoredPosition.x);
        }
    }
    bool isInit = false;
    float RealWidth = 0;
    RectTransform rectTra;
    public void SetValue(int newValue)
    {
        // Stops any running animation. oValue takes the last step reached, so the new run starts
        // where the bar currently is.
        StopAllCoroutines();
        oValue = nowValue;
        goalValue = newValue;
        // Only the upper bound is clamped.
        if (goalValue >= MaxValue) goalValue = MaxValue;
        if (this.CachedGameObject().activeInHierarchy)
        {
            StartCoroutine(RunSlider());
        }
        else
        {
            nowValue = newValue;
            if (isUseImageFillAcount)
            {
                image.fillAmount = (float)goalValue / (float)MaxValue;
            }
            else
            {
                this.CachedTransform().localPosition = new Vector3(-RealWidth + (RealWidth * ((float)goalValue / (float)MaxValue)), 0, 0);
            }
        }
    }
    private void OnEnable()
    {
        if (isEnabled == true)
        {
            isEnabled = false;
            if (isUseImageFillAcount)
            {
                image.fillAmount = (float)goalValue / (float)MaxValue;
            }
            else
            {
                this.CachedTransform().localPosition = new Vector3(-RealWidth + (RealWidth * ((float)goalValue / (float)MaxValue)), 0, 0);
            }
        }
    }
    IEnumerator RunSlider()
    {   //處理 9/30 在設定頁面的 聲音控制的滑桿在第一點進去沒有歸零位置 所以想辦法移動一次...讓他跳動起來..
        // Example: oValue 10 and goalValue 70 give count 60 and indexUnit 3. The steps i = 1, 4,
        // …, 55 draw 11, 14, …, 65. At i = 58, 58 + 3 ≥ 60, so the bar snaps to 70.
        int count = goalValue - oValue;
        bool isAdd = true;
        if (count < 0) isAdd = false;
        count = Math.Abs(count);
        // This aims for about 20 steps whatever the distance. Distances under 20 move by 1 each
        // step.
        indexUnit = Math.Abs(goalValue - oValue) / 20;
        if (indexUnit <= 0) indexUnit = 1;
        // When the goal equals the start, count is 0 and nothing is redrawn.
        for (int i = 1; i <= count; i += indexUnit)
        {
            int setValue = i;
            if (isAdd == false) setValue = -i;
            float setX = oValue + setValue;
            nowValue = oValue + setValue;
            if (i + indexUnit >= count)
            {
                setX = goalValue;
                nowValue = goalValue;
            }
            if (isUseImageFillAcount)
            {
                image.fillAmount = (float)setX / (float)MaxValue;
            }
            else
            {
                CachedTransform().localPosition = new Vector3(-RealWidth + (RealWidth * ((float)setX / (float)MaxValue)), 0, 0);
            }
            // Each step waits Speed seconds of scaled time.
            yield return new WaitForSeconds(Speed);

        }
    }
    public Image image;
}
