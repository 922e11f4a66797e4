/// <summary>
/// 可以把屬性加到玩家身上的道具,setAttr負責加減屬性
/// </summary>
public interface ItemForSetAttrInterface
{
    ItemSetAttr setAttr { get; }
}
