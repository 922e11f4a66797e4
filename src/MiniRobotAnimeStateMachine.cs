/*
 * When the mini robot animation enters "MiniRobotAnime_Default", a fixed message is shown in the
 * ResultMessage text object. The message's end callback resumes the time-state flow through
 * stateController.HandleTimeEvent. Its close callback hides both the mini robot panel and the
 * message object.
 */
using GlobalValues;
using UnityEngine;
using UnityEngine.Events;
using static GlobalValues.SETTING_PARAMETER;

public class MiniRobotAnimeStateMachine : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 小機器人的臉出現動畫
        if (stateInfo.IsName("MiniRobotAnime_Default"))
        {
            string realAnime = "迷你機器人回來動畫已播放完畢";
            UnityAction realRR = () => { GlobalValues.GameValues.stateController.HandleTimeEvent(); };
            UnityAction discloseRR =
                () =>
                {
                    GlobalValues.GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Panel_MiniRobotAnime].SetActive(false);
                    GlobalValues.GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
                };

            GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage],
                                        realAnime, realRR, discloseRR, null);
        }
    }
}
