/// <summary>
/// Subtype of AVGCloseData that adds nothing; its constructor only runs the base initializers.
/// </summary>
public class AfterFinishAVGCloseData : AVGCloseData
{
    public AfterFinishAVGCloseData() : base()
    {
    }
}
