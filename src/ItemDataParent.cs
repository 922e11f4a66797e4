/// <summary>
/// Empty intermediate base that the item records derive from, so they share the DataParent fields.
/// </summary>
public class ItemDataParent : DataParent
{
}
