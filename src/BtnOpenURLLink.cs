/*
 * Button that opens its configured url with the platform's default handler.
 */
using UnityEngine;

public class BtnOpenURLLink : BtnCtrlParent
{

    public string url = "";

    public override void OnBtn()
    {
        Application.OpenURL(url);
    }

}
