/*
 * A one-shot countdown that calls timeUp once after the given seconds. Starting it again cancels
 * the running countdown. Subclasses override timeUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TimeCount : MyMonoBehaviour
{
    public void startTimeCount(float seconds)
    {
        StopCoroutine("countDown");
        StartCoroutine("countDown", seconds);
    }

    public IEnumerator countDown(float seconds)
    {
        while (true)
        {
            float delta = Time.deltaTime;
            seconds -= delta;

            // With seconds at or below zero, timeUp runs on the first step, inside the
            // startTimeCount call itself.
            if (seconds <= 0f)
            {
                timeUp();
                break;
            }
            yield return null;
        }
    }
    protected virtual void timeUp() { }
}
