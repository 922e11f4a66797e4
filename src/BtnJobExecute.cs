/*
 * Sets the inherited player action to a new JobExecute in Awake, so this button's inherited field
 * holds a job action from the moment the object wakes.
 */
using Doozy.Engine;
using Doozy.Engine.UI;
using Doozy.Engine.UI.Animation;
using PixelCrushers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Spine.Unity;
using Spine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class BtnJobExecute : BtnPlayerActionExecute
{
    void Awake()
    {
        playerActionExecute = new JobExecute();
    }

}
