/*
 * Covers losing the toothbrush with the host's drop command: the popup asking to reconnect, the
 * step timer that stands still until it is answered, and step 1, which does not start before the
 * answer. Popup is the exact end of the state line while that message is up.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ToothbrushTests
{
    private const string Popup = "popups: message \"칫솔을 연결해 주세요\" [예]";

    [Fact]
    public void LostToothbrushStopsTheTimerUntilThePopupIsAnswered()
    {
        Host host = new Host("--age", "4");
        string running = host.Run("wait 6");
        string timer = Regex.Match(running, @"timer \d+ ").Value;

        host.Run("drop");
        Assert.EndsWith(timer + "| count 0 | stars 0 | warning off | " + Popup, host.Run("wait 3"));
        host.Run("click btnYes_Click");
        Assert.Contains(timer + "| count 0 | stars 0 | warning off | popups: none", host.Run("wait 0.05"));
        Assert.True(host.gameManager.isConnected);
        Assert.DoesNotContain(timer, host.Run("wait 2"));

        host.Run("drop");
        // A second drop brings the popup back, so it is not shown only once.
        Assert.EndsWith(Popup, host.Run("wait 0.1"));
    }

    [Fact]
    public void StepOneWaitsForTheToothbrush()
    {
        Host host = new Host("--age", "4");
        host.Run("wait 1");
        host.Run("drop");
        Assert.StartsWith("[  6.00s] step 0 |", host.Run("wait 5"));
        Assert.EndsWith(Popup, host.State());
        host.Run("click btnYes_Click");
        Assert.Contains("step 1 | 아래 바깥쪽 | timer 15", host.Run("wait 0.1"));
    }
}
