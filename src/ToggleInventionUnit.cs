/*
 * Declares a class deriving from MyMonoBehaviour that adds no fields or methods of its own.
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

public class ToggleInventionUnit : MyMonoBehaviour
{
}
