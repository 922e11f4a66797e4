/// <summary>
/// 道具制作倍率表
/// </summary>
public class InventionMultipleData : DataParent
{
    //制作时开发的等级
    private int _DevelopLV;

    //制作道具的质量
    private int _Quality;

    //道具属性的倍率（基本1）
    private float _AttrMultiple;

    //制作道具需要的成本倍率（基本1）
    private float _CostMultiple;

    /// <summary>
    /// Each accessor reads or writes its field directly. Nothing clamps the level, the quality or
    /// the two float multiples, so zero or negative values are stored as given.
    /// </summary>
    public int DevelopLV { get => _DevelopLV; set => _DevelopLV = value; }
    public int Quality { get => _Quality; set => _Quality = value; }
    public float AttrMultiple { get => _AttrMultiple; set => _AttrMultiple = value; }
    public float CostMultiple { get => _CostMultiple; set => _CostMultiple = value; }
}
