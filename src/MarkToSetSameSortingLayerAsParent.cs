/*
 * Copies the sorting layer and order of the nearest Canvas above this object (or of the nearest
 * SortingGroup when isParentCanvas is false) onto this object's own Canvas, Renderer and
 * SortingGroup. With isSetAllChildren, it also copies them onto the same component types in all
 * descendants. The work runs once in Start, so later changes to the parent or the hierarchy are
 * not followed. Each component it touches gets the parent's layer name and the parent's order plus
 * SortingNumber.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MarkToSetSameSortingLayerAsParent : MyMonoBehaviour
{
    /// <summary>
    /// When true, the lists of this object's own components are replaced by a search of the whole
    /// subtree.
    /// </summary>
    public bool isSetAllChildren = true;    //預設可以改自己的子元件
    /// <summary> 是否改正環境最父層是Canvas </summary>
    public bool isParentCanvas = true;      //預設改Canvas
    /// <summary>
    /// Offset added to the parent's order. It can be negative, to sit behind the parent.
    /// </summary>
    public int SortingNumber = 0;
    void Start()
    {
        #region 處理環境sortingOrder 最父層物件
        // These are the values used when no matching parent component exists: layer "Default" and
        // order 0. The final order is then just SortingNumber.
        string setSortingLayerName = "Default";
        int setOrderInLayer = 0;

        if (isParentCanvas)
        {
            // GetComponentInParent also checks this object itself, so a Canvas on this object wins
            // over any ancestor's Canvas.
            Canvas CanvasInParent = CachedGameObject().GetComponentInParent<Canvas>();
            if (CanvasInParent != null)
            {
                setSortingLayerName = CanvasInParent.sortingLayerName;
                setOrderInLayer = CanvasInParent.sortingOrder;
            }
        }
        else
        {
            UnityEngine.Rendering.SortingGroup SortingGroupInParent = CachedGameObject().GetComponentInParent<UnityEngine.Rendering.SortingGroup>();
            if (SortingGroupInParent != null)
            {
                setSortingLayerName = SortingGroupInParent.sortingLayerName;
                setOrderInLayer = SortingGroupInParent.sortingOrder;
            }
        }
        #endregion

        #region 準備Canvas, Renderer, Group物件
        List<Canvas> CanvasList = new List<Canvas>();
        List<Renderer> RendererList = new List<Renderer>();
        List<UnityEngine.Rendering.SortingGroup> SortingGroupList = new List<UnityEngine.Rendering.SortingGroup>();

        Canvas MyCanvas = CachedGameObject().GetComponent<Canvas>();
        Renderer MyRenderer = CachedGameObject().GetComponent<Renderer>();
        UnityEngine.Rendering.SortingGroup MySortingGroup = CachedGameObject().GetComponent<UnityEngine.Rendering.SortingGroup>();
        #endregion
        if (MyCanvas != null) CanvasList.Add(MyCanvas);
        if (MyRenderer != null) RendererList.Add(MyRenderer);
        if (MySortingGroup != null) SortingGroupList.Add(MySortingGroup);

        if (isSetAllChildren)
        {
            #region 搜尋所有 Canvas, Renderer, Group
            // These searches include this object and replace the lists built above, so the
            // object's own components are not added twice. With the default arguments, inactive
            // children are skipped.
            CanvasList = CachedGameObject().GetComponentsInChildren<Canvas>().ToList();
            RendererList = CachedGameObject().GetComponentsInChildren<Renderer>().ToList();
            SortingGroupList = CachedGameObject().GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>().ToList();
            #endregion
        }

        for (int a = 0; a < CanvasList.Count; a++)
        {
            CanvasList[a].sortingLayerName = setSortingLayerName;
            // Example: a parent Canvas with order 5 and SortingNumber 2 gives order 7 on every
            // collected Canvas, Renderer and SortingGroup.
            CanvasList[a].sortingOrder = SortingNumber + setOrderInLayer;
        }

        for (int b = 0; b < RendererList.Count; b++)
        {
            RendererList[b].sortingLayerName = setSortingLayerName;
            RendererList[b].sortingOrder = SortingNumber + setOrderInLayer;
        }

        for (int b = 0; b < SortingGroupList.Count; b++)
        {
            SortingGroupList[b].sortingLayerName = setSortingLayerName;
            SortingGroupList[b].sortingOrder = SortingNumber + setOrderInLayer;
        }
    }
}
