/// <summary>
/// The part of a player action (job, invention, equipment) that differs per action; run by
/// PlayerActionExecuteAbstract.DoExecute before the time state moves on.
/// </summary>
public interface PlayerActionDoExecuteInterface
{
    void DoExecute(StateController stateController);
}
