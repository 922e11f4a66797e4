/*
 * Button that reverts the action time image, passing the current running-time state.
 */
using UnityEngine;

public class BtnToRevertActionTimeImage : MyMonoBehaviour
{

    public void OnBtn()
    {
        GlobalFuncs.RevertActionTimeImage(GlobalValues.GameValues.IsRunningTimeState);
    }
}
