/// <summary>
/// One step of the day's time flow. StateController builds each implementer by reflection from the
/// class names in TimeStateValues, passing itself to the constructor, and runs HandleEvent on the
/// current one.
/// </summary>
public interface ITimeState
{
    /// <summary>
    /// 狀態名稱,在所有時間狀態中唯一
    /// </summary>
    string stateName { get; }

    /// <summary>
    /// 執行此狀態的事件
    /// </summary>
    void HandleEvent();
}
