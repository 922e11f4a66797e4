/*
 * Settings panel component with an OnEnable hook that does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Doozy.Engine.UI;

public class SettingPanel : MyMonoBehaviour
{
    private void OnEnable()
    {

    }
}
