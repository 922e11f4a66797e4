/*
 * Repeatedly yields with Task.Yield until Time.time reaches the start time plus duration, then
 * calls action. A duration of 0 calls it without yielding.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class AsyncAwaitTest
{
    //await暫停時是Async切換,而不是真正的停止,並且還可以接受輸入。
    public async Task AwaitTest(UnityAction action, float duration)
    {
        float end = Time.time + duration;
        while (Time.time < end)
        {
            await Task.Yield();
        }
        action(); //callBack
    }
   

}
