// J25: the game's own data check (GameInit.CheckFile, which the boot runs when GameValues.IsCheckFile is set) finds nothing wrong in the shipped content.
using System;
using System.IO;
using GlobalValues;
using UnityEngine;
using Xunit;

public class ContentCheckTests
{
    readonly Xunit.Abstractions.ITestOutputHelper output;
    public ContentCheckTests(Xunit.Abstractions.ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void CheckFileFindsNothingWrongInTheShippedContent()
    {
        TestWorld.BootToTitle();
        var init = UnityEngine.Object.FindObjectOfType<GameInit>();
        var log = GameObjs.SystemMsgScrollViewObj.GetComponent<UnityEngine.UI.ScrollRect>().content.GetComponent<UnityEngine.UI.Text>();
        int logStart = log.text.Length;

        // the check as the boot's loadResCompleted runs it; Debug.LogError writes to the error stream
        var errors = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(errors);
        try { init.CheckFile(); }
        finally { Console.SetError(stderr); }
        output.WriteLine(errors.ToString());

        Assert.Equal("", errors.ToString());
        // nor anything in the game's own message list (GlobalFuncs.SystemMsgAddWords, ERROR kind)
        Assert.DoesNotContain("*****Error*****", log.text.Substring(Math.Min(logStart, log.text.Length)));
    }
}
