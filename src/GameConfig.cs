/*
 * Drives the development test modes from inspector flags. Awake always copies the fast-forward and
 * logging flags into the global game values. Only when isPublished is false does it also copy the
 * test-mode flags and push the chosen language into both the settings store and the dialogue
 * system. Start then acts on this component's own flags: it can load a test dialogue database and
 * launch a conversation later, drop into an exploration state machine, or show the fight test
 * group, and each of these hides the start menu. OnBtn replays the active test, and OpenSetting
 * brings the settings button back.
 */
using Doozy.Engine.UI;
using NodeCanvas.StateMachines;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GlobalValues;

public class GameConfig : MyMonoBehaviour
{
    /// <summary>
    /// Maps the last '/'-separated segment of each test conversation title to the full title, so
    /// "Act1/Intro" is keyed "Intro"; Start fills it, and StartAVG and OnBtn look TestTitle up
    /// here.
    /// </summary>
    private Dictionary<string, string> dataDict = new Dictionary<string, string>();

    public bool isPublished = false;

    public string Language = "Default";
    public bool IsTestAVG = false;

    public bool IsSkipOP = false;
    public bool IsFastForward = false;
    public DialogueDatabase TestDatabase;
    public string TestTitle;
    public bool IsCheckFile = false;
    public bool IsLog = true;

    public bool IsGoodEndTest = false;

    public bool IsExploreTest = false;
    public FSM ExploreTestData;

    public bool IsFightTest = false;

    void Awake()
    {
        GlobalValues.GameValues.IsFastForward = IsFastForward;
        GlobalValues.GameValues.IsLog = IsLog;

        // Test flags and the language override apply only in unpublished builds, while
        // fast-forward and logging above are copied either way.
        if (isPublished == false)
        {
            GlobalValues.GameValues.IsConversationTest = IsTestAVG;
            GlobalValues.GameValues.IsSkipOP = IsSkipOP;
            GlobalValues.GameValues.IsGoodEndTest = IsGoodEndTest;
            GlobalValues.GameValues.IsCheckFile = IsCheckFile;

            //Change Language
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, Language);
            DialogueManager.SetLanguage(Language);

            GlobalValues.GameValues.IsExploreTest = IsExploreTest;
            GlobalValues.GameValues.IsFightTest = IsFightTest;
        }
    }

    void Start()
    {
        if (IsTestAVG)
        {
            // Clearing first leaves the test database as the only one loaded, so titles resolve
            // against it alone.
            DialogueManager.databaseManager.Clear();
            DialogueManager.AddDatabase(TestDatabase);

            //Check Same Title
            foreach (Conversation item in TestDatabase.conversations)
            {
                string itemTitle = item.Title;
                string[] nameArr = itemTitle.Split('/');
                // If two titles end in the same segment, the first mapping is kept and the later
                // title is only reported through LogError.
                if (dataDict.ContainsKey(nameArr[nameArr.Length - 1]) == false)
                {
                    dataDict.Add(nameArr[nameArr.Length - 1], itemTitle);
                }
                else
                {
                    Debug.LogError("Same Title is:\n[" + itemTitle + "]\n[" + dataDict[nameArr[nameArr.Length - 1]] + "]");
                }
            }

            // If TestTitle equals the string form of an AVG data ID, that entry runs through
            // AVGManager with a no-op callback; otherwise the conversation starts by its short
            // title, which throws KeyNotFoundException if no title ends with it.
            UnityAction StartAVG = delegate
            {
                GlobalValues.GameValues.IsInAVG = true;
                UnityAction<Transform> action = delegate (Transform tra) { };
                GlobalValues.GameValues.NowExecuteAVGData = System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID.ToString() == TestTitle);
                if (GlobalValues.GameValues.NowExecuteAVGData == null)
                {
                    DialogueManager.StartConversation(dataDict[TestTitle]);
                }
                else
                {
                    new AVGManager().AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, action, "測試模式下的AVG:\n", true);
                }
            };
            GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
            // StartAVG is handed to RunMyCoroutine on the GodMode object with 1.0f, after the
            // start menu is hidden.
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.GodModeObj, StartAVG, 1.0f);
        }

        // Explore test: unblock the screen, install the test FSM, switch on the first explore
        // object group and hide the start menu.
        if (IsExploreTest)
        {
            GlobalValues.GameValues.ExploreManager.ScreenBlock.SetActive(false);
            GlobalValues.GameValues.NowExploreFSM = ExploreTestData;
            GlobalValues.GameValues.IsExploreMode = true;
            GlobalValues.GameObjs.ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].SetActive(true);

            GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);

            OpenSetting();
        }

        if (IsFightTest)
        {
            // The fight test enables the first fight group, sets the fight flag, shows the
            // test-mode group and hides the win message.
            GlobalValues.GameObjs.FightObjsDict[GlobalValues.GameObjs.FightObjsDict_ENUM.AllObjsGroup1].SetActive(true);

            GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
            GlobalValues.GameValues.IsFight = true;
            GlobalValues.GameValues.FightManager.FightScene.GroupTestModeObj.SetActive(true);
            GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj.SetActive(false);

            OpenSetting();
        }
        else
        {
            // The fight test group is hidden whenever the fight test is off, including in the AVG
            // and explore tests.
            GlobalValues.GameValues.FightManager.FightScene.GroupTestModeObj.SetActive(false);
        }
    }

    /// <summary>
    /// The AVG test wins if both flags are set; the explore branch reinstalls the FSM, marks the
    /// fight data as not yet set up and refills HP to its maximum. With neither flag set, nothing
    /// happens.
    /// </summary>
    public void OnBtn()
    {
        if (IsTestAVG)
        {
            DialogueManager.StartConversation(dataDict[TestTitle]);
        }
        else if (IsExploreTest)
        {
            GlobalValues.GameValues.NowExploreFSM = ExploreTestData;
            GlobalValues.GameValues.IsHasInitedPlayerFightData = false;
            GlobalValues.GameValues.PlayerData.NowHP = GlobalFuncs.GetHPMax();
        }
    }

    // <summary>
    // 開啟設定功能
    // </summary>    
    public void OpenSetting()
    {
        // Makes the settings button active, fully opaque, at unit scale and clickable; it is
        // handed to RunMyCoroutine on this object with 0.1f.
        UnityAction Open = () =>
        {
            //開起設定按鈕
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1.0f;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
        };
        GlobalFuncs.RunMyCoroutine(this.CachedGameObject(), Open, 0.1f);
    }
}
