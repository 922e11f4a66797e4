/*
 * Replay button on an AVG log row. The row's position among its siblings selects the log entry,
 * and each sound in that entry's SoundyDict is closed and then played again at 0.5 volume
 * settings. Rows past the end of the log, and entries without sound, are logged and ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnAVGLogSound : BtnCtrlParent
{
    public Transform RootTra;
    private int index;
    public override void OnBtn()
    {
        // Works only if the row order under the parent matches AVGLogList order.
        index = RootTra.GetSiblingIndex();
        if (index >= GlobalValues.GameValues.AVGLogList.Count)
        {
            // 錯誤
            GlobalFuncs.ErrorLog("該按紐所屬index:[" + index.ToString()
                + "]超越了GlobalValues.GameValues.AVGLogList.Count:[" + GlobalValues.GameValues.AVGLogList.Count.ToString() + "]");
            return;
        }
        if (GlobalValues.GameValues.AVGLogList[index].SoundyDict.Count == 0)
        {
            // 錯誤
            GlobalFuncs.ErrorLog("該按紐所屬index:[" + index.ToString()
                + "]對話內容:[" + GlobalValues.GameValues.AVGLogList[index].Talk + "]該要有語音卻沒有");
            return;
        }
        foreach (KeyValuePair<string, string> kvp in GlobalValues.GameValues.AVGLogList[index].SoundyDict)
        {
            GlobalFuncs.AudioClose(kvp.Key, kvp.Value);
            GlobalFuncs.PlayAudio(kvp.Key, kvp.Value, false, 0.5f, 0.5f);
        }
    }
}
