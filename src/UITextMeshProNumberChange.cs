/*
 * Animates a TextMeshPro number from its current text value to a target in about twenty steps, one
 * every Speed seconds. PlayText starts ExecuteNumber when the object is active; otherwise it
 * stores the target so OnEnable can write it directly. OnEnable also restarts a count that
 * deactivation interrupted.
 */
using System;
using System.Collections;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITextMeshProNumberChange : MyMonoBehaviour
{
    private float _Speed = 0.01f;
    public int indexUnit = 1;

    public float Speed { get { return _Speed; } set { _Speed = value; } }

    private TextMeshProUGUI txt;
    private string numberStr;
    private int thisGoalNumber;
    private int nowNumber;
    public bool isMoney;
    private bool isEnabled = false;
    private bool isRunning = false;
    public string kind;
    // Use this for initialization
    void Awake()
    {
        txt = CachedGameObject().GetComponent<TextMeshProUGUI>();
        numberStr = txt.text;
    }

    public void PlayText(int goalNumber)
    {
        StopAllCoroutines();
        thisGoalNumber = goalNumber;
        if (CachedGameObject().activeInHierarchy == true)
        {
            ExecuteNumber(goalNumber);
        }
        else
        {
            isEnabled = true;
        }
    }

    /// <summary>
    /// 數字動態更新開始
    /// </summary>
    /// <param name="goalNumber"></param>
    private void ExecuteNumber(int goalNumber)
    {
        txt = CachedGameObject().GetComponent<TextMeshProUGUI>();
        numberStr = txt.text;
        thisGoalNumber = goalNumber;
        // Parsing uses en-US rules, which accept the thousands commas that the isMoney format
        // writes, so "1,200" reads as 1200.
        nowNumber = (int)Convert.ToDecimal(numberStr, new CultureInfo("en-US"));
        // The step size is a twentieth of the distance, with a minimum of 1. From 0 to 1000 it is
        // 50, so i runs 1, 51, ... 951 and the goal shows on the twentieth step.
        indexUnit = System.Math.Abs(thisGoalNumber - nowNumber) / 20;
        if (indexUnit <= 0) { indexUnit = 1; }
        isRunning = true;
        StartCoroutine(RunText());
    }


    void OnEnable()
    {
        if (isEnabled == true)
        {
            isEnabled = false;
            txt.text = thisGoalNumber.ToString();
        }
        else if (isRunning == true)
        {
            // A coroutine stops when its object deactivates, so an unfinished count resumes from
            // whatever number the text shows.
            ExecuteNumber(thisGoalNumber);
        }
    }

    public void StopMyCoroutine()
    {
        // Clearing isRunning keeps OnEnable from restarting the count.
        isRunning = false;
        StopAllCoroutines();
    }


    /// <summary>
    /// 數字動態更新執行器
    /// </summary>
    /// <returns></returns>
    IEnumerator RunText()
    {
        numberStr = Convert.ToDecimal(txt.text, new CultureInfo("en-US")).ToString();

        nowNumber = int.Parse(numberStr);
        int count = thisGoalNumber - nowNumber;
        bool isAdd = true;
        if (count < 0)
        {
            isAdd = false;
        }
        count = System.Math.Abs(count);
        for (int i = 1; i <= count; i += indexUnit)
        {
            int nowI = i;
            if (isAdd == false)
            {
                nowI = -i;
            }
            string now = (nowNumber + nowI).ToString();
            if (isMoney == true)
            {
                // The format "0,0" groups thousands and always prints at least two digits, so 5
                // shows as "05".
                now = string.Format("{0:0,0}", nowNumber + nowI);
            }
            // The step that would reach or pass the goal prints the exact goal instead, so the
            // last value never overshoots.
            if (i + indexUnit >= count)
            {
                now = thisGoalNumber.ToString();
                if (isMoney == true)
                {
                    now = string.Format("{0:0,0}", thisGoalNumber);
                }
            }
            txt.text = now;
            yield return new WaitForSeconds(Speed);
        }
        isRunning = false;

    }
}
