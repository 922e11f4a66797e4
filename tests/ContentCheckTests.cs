// The game's own data check (GameInit.CheckFile), which the boot runs when the developer's GameConfig sets IsCheckFile, finds nothing
// wrong in the shipped content.
using System;
using System.IO;
using GlobalValues;
using Xunit;

public class ContentCheckTests : IDisposable
{
    readonly Xunit.Abstractions.ITestOutputHelper output;
    // the unpublished config sets its language: the next test starts from the data folder as it was
    readonly System.Collections.Generic.Dictionary<string, byte[]> dataFolder = TestWorld.DataFolderFiles();
    public ContentCheckTests(Xunit.Abstractions.ITestOutputHelper output) { this.output = output; }

    public void Dispose()
    {
        Boot.CheckFile = false;
        TestWorld.RestoreDataFolder(dataFolder);
    }

    [Fact]
    public void CheckFileFindsNothingWrongInTheShippedContent()
    {
        // the boot with the developer's config; Debug.LogError writes to the error stream
        Boot.CheckFile = true;
        var errors = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(errors);
        try { TestWorld.BootToTitle(); }
        finally { Console.SetError(stderr); }
        output.WriteLine(errors.ToString());

        Assert.True(GameValues.IsCheckFile);
        Assert.Equal("", errors.ToString());
        // nor anything in the game's own message list (GlobalFuncs.SystemMsgAddWords, ERROR kind)
        var log = GameObjs.SystemMsgScrollViewObj.GetComponent<UnityEngine.UI.ScrollRect>().content.GetComponent<UnityEngine.UI.Text>();
        Assert.DoesNotContain("*****Error*****", log.text);
    }
}
