/// <summary>
/// Sets the bug value back to 100 and reruns the bug check on the worn body.
/// </summary>
public class BtnResetBug : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerData.Bugs = 100;
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY], 0, 0, 0);
    }
}
