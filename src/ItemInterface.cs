/// <summary>
/// 道具的共通資料: 名稱和ID
/// </summary>
public interface ItemInterface
{
    string name { get; }
    int ID { get; }
}
