/*
 * Button that quits the application when pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnExitGame : BtnCtrlParent
{
    public override void OnBtn()
    {

        Application.Quit();

    }
}
