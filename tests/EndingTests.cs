// The run's ends (J24): the ending at the run's end, kept in the achievement file (J23) and read by the title after a reboot; the game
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

    static GameObject Main(GameObjs.MainPanelObjsDict_ENUM key) => GameObjs.MainPanelObjsDict[key];

    static Button AfterFinish => GameObjs.AchievementSetActivePanelObjsDict[GameObjs.AchievementSetActivePanelObjsDict_ENUM.Btn_AfterFinish].GetComponent<Button>();

    [Fact]
    public void RestingToTheRunsEndReachesTheEndingThatTheTitleKeeps()
    {
        TestWorld.BootToTitle();
        Assert.Equal(0, GameValues.AchievementData.PassTime);
        Assert.True(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.False(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.False(AfterFinish.interactable);

        // every day rested up to the last (GAME_PARAMETER.TURNS_MAX); the next morning the ending plays and the game goes back to the title
        var pd = TestWorld.FinishARun();
        Assert.Empty(Engine.Errors);
        Assert.Equal(GAME_PARAMETER.TURNS_MAX + 1, pd.Turns);
        Assert.Contains(20226, GameValues.AchievementData.AVGList);
        Assert.Equal(1, GameValues.AchievementData.PassTime);
        Assert.Equal(pd.Money, GameValues.AchievementData.PassMoney);
        Assert.False(GameValues.isGameOver);
        Assert.False(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.True(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.True(AfterFinish.interactable);

        // after a reboot the title reads the clear from the achievement file
        TestWorld.BootToTitle();
        Assert.Equal(1, GameValues.AchievementData.PassTime);
        Assert.True(GameValues.AchievementData.SetActiveDict["Btn_AfterFinish"]);
        Assert.False(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1).activeInHierarchy);
        Assert.True(Main(GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2).activeInHierarchy);
        Assert.True(AfterFinish.gameObject.activeInHierarchy && AfterFinish.interactable);
        Assert.Empty(Engine.Errors);
    }
}
