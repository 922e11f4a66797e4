/*
 * Button that plays one non-looping sound on press, or logs an error instead when kind or name is
 * empty.
 */
using UnityEngine;

public class BtnAudioPlayWithSoundy : BtnCtrlParent
{

    public string Kind;
    public string AudioName;

    override public void OnBtn()
    {
        if (Kind != "" && AudioName != "")
        {
            GlobalFuncs.PlayAudio(Kind, AudioName, false, 0.5f, 0.5f);
        }
        else
        {
            Debug.LogError("Kind與AudioName不能為空字串");
        }
    }
}
