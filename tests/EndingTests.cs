// The run's ends: the ending at the run's end, kept in the achievement file and read by the title after a reboot; the game
// over of an unstable robot, whose story goes back to the title.
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingTests : IDisposable
{
    // a finished run is kept in the data folder: the next test starts from an unfinished game again
    readonly System.Collections.Generic.Dictionary<string, byte[]> dataFolder = TestWorld.DataFolderFiles();

    public void Dispose() => TestWorld.RestoreDataFolder(dataFolder);

    static GameObject MainPanel(GameObjs.MainPanelObjsDict_ENUM key) => GameObjs.MainPanelObjsDict[key];

    static Button AfterFinish => GameObjs.AchievementSetActivePanelObjsDict[GameObjs.AchievementSetActivePanelObjsDict_ENUM.Btn_AfterFinish].GetComponent<Button>();

    [Fact]
    public void RestingToTheRunsEndReachesTheEndingThatTheTitleKeeps()
    {
        TestWorld.BootToTitle();
        Assert.Equal(0, GameValues.AchievementData.PassTime);
        Assert.True(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.False(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.False(AfterFinish.interactable);

        // every day rested up to the last (GAME_PARAMETER.TURNS_MAX); the next morning the ending plays and the game goes back to the title
        var pd = TestWorld.FinishARun();
        Assert.Empty(Engine.Errors);
        Assert.Equal(GAME_PARAMETER.TURNS_MAX + 1, pd.Turns);
        Assert.Contains(20226, GameValues.AchievementData.AVGList);
        Assert.Equal(1, GameValues.AchievementData.PassTime);
        Assert.Equal(pd.Money, GameValues.AchievementData.PassMoney);
        Assert.False(GameValues.isGameOver);
        Assert.False(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.True(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.True(AfterFinish.interactable);

        // after a reboot the title reads the clear from the achievement file
        TestWorld.BootToTitle();
        Assert.Equal(1, GameValues.AchievementData.PassTime);
        Assert.True(GameValues.AchievementData.SetActiveDict["Btn_AfterFinish"]);
        Assert.False(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.True(MainPanel(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.True(AfterFinish.gameObject.activeInHierarchy && AfterFinish.interactable);
        Assert.Empty(Engine.Errors);
    }

    static GameObject Eq(GameObjs.EquipmentPanelObjsDict_ENUM key) => GameObjs.EquipmentPanelObjsDict[key];

    static GameObject Box => GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage];

    /// <summary>Runs frames until an action slot waits for the player again, the player clicking on through stories and result messages.</summary>

    const int SecondBody = 11102; // a result of the outing's story event (AVGData 13001)

    [Fact]
    public void AnUnstableRobotEndsTheRunAndTheGameOverGoesBackToTheTitle()
    {
        var pd = TestWorld.NewGame();
        DayLoopTests.GoOut(pd);
        int[] bodies = { pd.EquipNowList[1], SecondBody };
        Assert.Contains(pd.HasEquipmentList, e => e.ID == SecondBody);

        // every change of parts shakes the robot; changed over and over, it loses its stability: five debuffs start the countdown
        for (int swaps = 0; pd.HasDebuffList.Count < DEBUFF_PARAMETER.LEVEL_DEBUFF.Count; swaps++)
        {
            Assert.True(swaps < 100, "the robot keeps its stability");
            TestWorld.Click(Eq(GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn));
            TestWorld.RunUntil(() => false, 3);
            // the body tab, unless the window opens on it
            var bodyTab = Eq(GameObjs.EquipmentPanelObjsDict_ENUM.Group_Btns_Type).transform.GetChild(1).gameObject;
            if (bodyTab.GetComponent<Button>().interactable) TestWorld.Click(bodyTab);
            var list = Eq(GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel).transform.GetChild(1).GetComponent<EquipmentPanel>();
            int other = bodies[pd.EquipNowList[1] == bodies[0] ? 1 : 0];
            TestWorld.Click(list.list_group_obj.GetComponentsInChildren<BtnEquipmentUnit>().Single(u => u.transform.Find("textMesh_name").GetComponent<TMPro.TextMeshProUGUI>().text
                == GlobalFuncs.GetLangText("EquipmentInfo", other + "_name")).gameObject);
            TestWorld.Click(Eq(GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute));
            // the window closes, then the result message tells the stability lost
            Assert.True(TestWorld.RunUntil(() => Box.activeInHierarchy, 300) >= 0 && TestWorld.ReadToNextSlot(), "the change of parts does not end\n" + TestWorld.Errors);
            Assert.Equal(other, pd.EquipNowList[1]);
        }
        Assert.True(pd.Bugs < DEBUFF_PARAMETER.LEVEL_DEBUFF.Last().Item2);
        Assert.Equal(DEBUFF_PARAMETER.GAMEOVER_TURN, pd.DebuffGameOverCountdown);

        // the countdown runs down at each morning's check; the player rests through the days
        while (pd.DebuffGameOverCountdown > 1)
        {
            int countdown = pd.DebuffGameOverCountdown;
            TestWorld.Rest();
            Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + TestWorld.Errors);
            Assert.Equal(countdown - 1, pd.DebuffGameOverCountdown);
        }
        // on the last morning the game-over story plays, even with the robot's talk after the rest left open, and the game goes back to
        // the title: the run is dropped, the story kept
        TestWorld.Click(TestWorld.RestButton);
        Assert.True(TestWorld.RunUntil(() => GameValues.IsInSynenixTalk, 100, false) >= 0, "no robot talk after the rest");
        Assert.True(TestWorld.RunUntil(() => StoryTests.Title()?.EndsWith("/" + DEBUFF_PARAMETER.GAMEOVER_AVG_ID) == true, 600, false) >= 0,
            "the game-over story does not start\n" + TestWorld.Errors);
        TestWorld.BackAtTheTitle("The game over");
        Assert.Equal(0, pd.DebuffGameOverCountdown);
        Assert.Contains(GameValues.AVGLogList, line => line.ConverSationTitle.EndsWith("/" + DEBUFF_PARAMETER.GAMEOVER_AVG_ID));
        Assert.Contains(DEBUFF_PARAMETER.GAMEOVER_AVG_ID, GameValues.AchievementData.AVGList);
        Assert.Empty(pd.HasAVGList);
        Assert.Empty(Engine.Errors);
    }
}
