/*
 * On every frame that Escape is held, activates and shows the start menu's end-confirm panel.
 */
using UnityEngine;

public class StartMenuUpdateManager : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKey("escape"))
        {
            StartMenuInit.EndConfirmPanel.SetActive(true);
            StartMenuInit.EndConfirmPanel.GetComponent<Doozy.Engine.UI.UIView>().Show();
        }
    }
}
