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

/// <summary>
/// Component with no members of its own; it inherits all behavior from MyMonoBehaviour.
/// </summary>
public class ToggleInventionUnit : MyMonoBehaviour
{
}
