using Doozy.Engine;
using Doozy.Engine.Extensions;
using Doozy.Engine.UI;
using Doozy.Engine.UI.Animation;
using Doozy.Engine.Themes;
using Kino;
using PixelCrushers;
using Pixelplacement;
using PolyAndCode.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Spine.Unity;
using Spine;
using Unity.Localization.Components;
using Unity.Localization;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.U2D;
using Sirenix.OdinInspector;

public class BtnJobExecute : BtnPlayerActionExecute
{
    void Awake()
    {
        // Sets the job action this button runs when executed. Because it is set in Awake, it is in
        // place before any click is handled.
        playerActionExecute = new JobExecute();
    }

}
