/// <summary>
/// Mod support entry. The logo scene creates the single instance once at start.
/// </summary>
public class Mods
{
    public static Mods Instance { get; private set; }

    /// <summary>
    /// 建立唯一的實例,已經有了就不再建立
    /// </summary>
    public static void CreateInstance()
    {
        if (Instance == null)
        {
            Instance = new Mods();
        }
    }
}
