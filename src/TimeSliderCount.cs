/*
 * Counts nowTime down from countTimeMax and shows nowTime divided by countTimeMax on the Slider
 * each frame. It calls timeUp once when the time reaches zero. stopTimeSlider freezes the time
 * while the coroutine keeps running. deltaTime adds or removes time and restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TimeSliderCount : MyMonoBehaviour
{
    public GameObject timeSlider;
    /// <summary>多少秒跑Slider</summary>
    public float countSeconds = 1f;
    private float countTimeMax = 2f;
    private float nowTime = 2f;
    bool isStop = false;
    protected void Start()
    {
        nowTime = countTimeMax;
        transTime(countTimeMax);
        startTimeSlider();
    }

    public void setCountTimeMax(float setTime)
    {
        countTimeMax = setTime;
        // nowTime is not clamped to the new maximum. A ratio above 1 is shown as a full slider,
        // because normalizedValue is clamped.
        transTime(nowTime);
    }
    public void setNowTime(float setTime)
    {
        nowTime = setTime;
        transTime(nowTime);
    }
    public float getNowTime()
    {
        return nowTime;
    }

    protected void transTime(float time)
    {
        float percentage = time / countTimeMax;
        // countTimeMax must be non-zero, or the ratio is not a finite number.
        timeSlider.GetComponent<Slider>().normalizedValue = percentage;
    }

    public void deltaTime(float seconds)
    {
        //判斷 移動
        StopCoroutine("countDown");
        nowTime += seconds;
        if (nowTime < 0)
        {
            // timeUp runs here. The restarted countDown then starts at 0 and calls timeUp again on
            // its first step. A result of exactly 0 skips this branch, and only countDown fires
            // timeUp.
            timeUp();
            nowTime = 0;
        }
        else if (nowTime >= countTimeMax)
        {
            nowTime = countTimeMax;
        }
        transTime(nowTime);
        // The countdown restarts even while stopped, but isStop is still honored inside it.
        StartCoroutine("countDown");
    }
    public void stopTimeSlider()
    {
        isStop = true;
    }
    public void startTimeSlider()
    {
        isStop = false;
        StopCoroutine("countDown");
        StartCoroutine("countDown");
    }
    public IEnumerator countDown()
    {
        while (true)
        {
            if (isStop == false)
            {   //不可停止才繼續判斷時間
                float delta = Time.deltaTime;
                nowTime -= delta;

            }
            if (nowTime < 0)
            {
                nowTime = 0;
            }
            if (nowTime >= 0)
            {
                transTime(nowTime);
            }
            if (nowTime <= 0f)
            {
                timeUp();
                break;
            }

            // Yielding 0 waits one frame, the same as yield return null.
            yield return 0;
        }
    }
    protected virtual void timeUp() { }
}
