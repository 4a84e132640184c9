/*
 * Exercises the pause popup, the main-menu button and the quit button through the Host's text
 * commands. Masks counts the black mask clones still active in the scene, which shows whether a
 * popup's backdrop is up and whether a second pause click adds another. The pause test compares
 * the printed timer before and after to see whether step time stands still.
 */
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine;
using Xunit;

public class PopupTests
{
    private static int Masks()
    {
        return System.Array.FindAll(Object.FindObjectsOfType<UIPanel>(), panel => panel.gameObject.name == "Panel - BlackMask(Clone)").Length;
    }

    [Fact]
    public void PauseFreezesTheStepUntilResume()
    {
        Host host = new Host("--age", "4");
        string running = host.Run("wait 6");
        // The trailing space keeps "timer 1 " from matching inside "timer 12 ".
        string timer = Regex.Match(running, @"timer \d+ ").Value;

        Assert.Contains("popups: pause", host.Run("click btnPause_Click"));
        Assert.Contains(timer, host.Run("wait 3"));
        Assert.Contains("count 0 |", host.Run("key A"));
        host.Run("click btnPause_Click");
        Assert.Equal(1, Masks());

        Assert.Contains("popups: none", host.Run("click btnResume_Click"));
        Assert.Equal(0, Masks());
        Assert.DoesNotContain(timer, host.Run("wait 2"));
    }

    [Fact]
    public void GoMainEndsTheGameAndLoadsTheMainScene()
    {
        Host host = new Host("--age", "4");
        host.Run("wait 6");
        host.Run("click btnPause_Click");
        Assert.Contains("popups: none", host.Run("click btnGoMain_Click"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(host.gameManager.isConnected);
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Contains("popups: none", host.Run("wait 2"));
    }

    [Fact]
    public void QuitEndsTheHost()
    {
        TextWriter console = System.Console.Out;
        StringWriter printed = new StringWriter();
        System.Console.SetIn(new StringReader("wait 1\nclick btnQuit\nwait 5\n"));
        System.Console.SetOut(printed);
        // The wait 5 after the quit would print a line stamped 6.00s, so its absence shows Main
        // stopped reading input.
        Program.Main(new string[] { "--offline" });
        System.Console.SetOut(console);
        Assert.Contains("[  1.00s]", printed.ToString());
        Assert.DoesNotContain("[  6.00s]", printed.ToString());
    }
}
