/// <summary>
/// Sits on the explore map's moving marker (ExploreHandle.MoveCtrlObj); IsMoving is set while the
/// marker travels along its path between two nodes.
/// </summary>
public class ChangeMirror : MyMonoBehaviour
{
    public bool IsMoving = false;//是否在移動中
}
