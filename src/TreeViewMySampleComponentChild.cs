/*
 * A pooled secondary row component. IInstance returns a pooled instance under the given parent.
 * The generic SetData forwards to the typed overload, which draws nothing here. On the first
 * GraphicsColoring call the text is reset to white and the color is set at once. Later calls fade
 * over fadeDuration. Upgrade fills TextAdapter based on the legacy Text field.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
public class TreeViewMySampleComponentChild : ComponentPool<TreeViewMySampleComponentChild>, ITreeViewMySampleMultipleComponent, IUpgradeable
{
    public Image Icon;
    [SerializeField]
    [HideInInspector]
    [System.Obsolete("Replaced with TextAdapter.")]
    public Text Text;
    [SerializeField]
    public TextAdapter TextAdapter;
    public bool SetNativeSize;
    protected bool GraphicsColorSetted;
    public ITreeViewMySampleMultipleComponent IInstance(Transform parent)
    {
        return Instance(parent);
    }
    public virtual void SetData(ITreeViewMySampleItem item)
    {
        // The as cast yields null for items that are not TreeViewMySampleChild.
        SetData(item as TreeViewMySampleChild);
    }
    public virtual void SetData(TreeViewMySampleChild item)
    {
    }

    public virtual void GraphicsColoring(Color foregroundColor, Color backgroundColor, float fadeDuration)
    {
        if (!GraphicsColorSetted)
        {
            TextAdapter.color = Color.white;
        }
        Graphic fGraphic = UIWidgets.Utilities.GetGraphic(TextAdapter);
        if (fGraphic != null)
        {
            // The first call snaps to the color with a duration of 0. Later calls fade over
            // fadeDuration.
            fGraphic.CrossFadeColor(foregroundColor, GraphicsColorSetted ? fadeDuration : 0f, true, true);
        }
        GraphicsColorSetted = true;
    }

    public virtual void Upgrade()
    {
        UIWidgets.Utilities.GetOrAddComponent(Text, ref TextAdapter);
    }
}
