/*
 * Drives whole brushing sessions through the Host and checks the order of steps, the timer and
 * star tables per profile, stroke counting, the rinse steps and the half-time warning. The tests
 * read the printed state line, with its step, label, timer, count, stars and warning fields, and
 * look into the guide panel for the brush point, its germ cells and their animations. Each key A
 * is one stroke.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class SessionTests
{
    [Fact]
    public void SessionRunsFromReadyThroughEveryStepToTheResult()
    {
        Host host = new Host("--age", "4", "--offline");
        string start = Play.Printed(host, "wait 0.1");
        Assert.Contains("♪ Sounds/ingame (loop)", start);
        Assert.True(host.gameManager.isConnected);
        Assert.Equal("animation_k", host.scene.panelStart.transform.Find("saReady").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);

        host.Run("wait 4.1");
        Assert.True(Play.Find(host, "imgPoint_OuterBottom").gameObject.activeSelf);
        Assert.Equal(12, Play.Find(host, "imgPoint_OuterBottom/Cells").childCount);
        Assert.True(Play.Find(host, "imgPoint_OuterBottom/imgBrush").GetComponent<TweenPosition>().enabled);

        for (int i = 0; i < 10; i++)
        {
            host.Run("key A");
        }
        List<string> steps = new List<string>();
        // The first round sees an empty state, whose empty match equals seen, so the list starts
        // at step 1; after that each half-second frame adds a step only when its number or label
        // changes.
        for (string seen = "", state = ""; !state.Contains("result"); state = host.Run("wait 0.5"))
        {
            string step = Regex.Match(state, @"step \d+ \| [^|]*").Value;
            if (step != seen)
            {
                steps.Add(seen = step);
            }
        }
        // Steps 10 and 11 share the rinse label.
        Assert.Equal(new string[] { "step 1 | 아래 바깥쪽 ", "step 2 | 위 바깥쪽 ", "step 3 | 위 안쪽 ", "step 4 | 아래 안쪽 ", "step 5 | 아래 수평(왼쪽) ",
            "step 6 | 아래 수평(오른쪽) ", "step 7 | 위 수평(왼쪽) ", "step 8 | 위 수평(오른쪽) ", "step 9 | 혀 ", "step 10 | 행구기 ", "step 11 | 행구기 " }, steps);
        Assert.EndsWith("result 20", host.State());
    }

    [Theory]
    [InlineData(new string[] { "--age", "3" }, 15, 10)]
    [InlineData(new string[] { "--age", "6" }, 18, 18)]
    [InlineData(new string[] { "--age", "8" }, 20, 22)]
    [InlineData(new string[] { "--age", "" }, 15, 10)]
    [InlineData(new string[] { "--gender", "1" }, 15, 10)]
    [InlineData(new string[] { "--age", "2" }, 15, 10)]
    [InlineData(new string[] { }, 15, 10)]
    [InlineData(new string[] { "--age", "8", "--offline" }, 15, 10)]
    public void ProfilePicksTheTimerAndScoreTables(string[] args, int timer, int limit)
    {
        Host host = new Host(args);
        // At 4.2 s step 1 is running, so the timer shows the full step length; the last case shows
        // that --offline gives the defaults 15 and 10 even at age 8.
        Assert.Contains("timer " + timer + " ", host.Run("wait 4.2"));
        // Example: at age 6, 17 strokes leave one star and the 18th gives the second.
        for (int i = 1; i < limit; i++)
        {
            host.Run("key A");
        }
        Assert.Contains("stars 1 ", host.State());
        Assert.Contains("stars 2 ", host.Run("key A"));
    }

    [Fact]
    public void StrokeCountsRemovesOneGermAndStarsUpToTheLimitOnly()
    {
        Host host = new Host("--age", "4");
        // A stroke before step 1 is not counted and the count field is empty.
        Assert.Contains("count  |", host.Run("key A"));

        host.Run("wait 4.2");
        Assert.Contains("count 1 | stars 0", host.Run("key A"));
        Assert.Equal(1, Removed(host));
        string state = "";
        for (int stroke = 2; stroke <= 11; stroke++)
        {
            state = host.Run("key A");
            if (stroke == 5 || stroke == 10)
            {
                // Integer division gives the stars: stroke 5 gives 1, stroke 10 gives 2.
                Assert.Contains("count " + stroke + " | stars " + stroke / 5, state);
            }
        }
        // Stroke 11 still counts and clears a germ, but stars stop at 2.
        Assert.Contains("count 11 | stars 2", state);
        Assert.Equal(11, Removed(host));
    }

    [Fact]
    public void RinseTakesNoStrokes()
    {
        Host host = new Host("--age", "4");
        host.Run("wait 4.2");
        for (int i = 0; i < 10; i++)
        {
            host.Run("key A");
        }
        Assert.Contains("step 10 |", host.Run("wait 133"));
        string printed = Play.Printed(host, "key A", "key A", "key A", "key A", "key A", "wait 2");
        // No line with get_s is printed for the presses during the rinse step.
        Assert.DoesNotContain("get_s", printed);
        Assert.Contains("stars 1 |", host.State());
    }

    private static int Removed(Host host)
    {
        int removed = 0;
        UnityEngine.Transform cells = Play.Find(host, "imgPoint_OuterBottom/Cells");
        for (int i = 0; i < cells.childCount; i++)
        {
            // A cleared germ is a cell whose animation name ends in _sarajim.
            removed += cells.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName.EndsWith("_sarajim") ? 1 : 0;
        }
        return removed;
    }

    [Theory]
    [InlineData(3, "on")]
    [InlineData(4, "off")]
    public void WarningShowsOnceAtHalfTheStepAfterThreeOrFewerStrokes(int strokes, string warning)
    {
        Host host = new Host("--age", "4");
        host.Run("wait 4.2");
        for (int i = 0; i < strokes; i++)
        {
            host.Run("key A");
        }
        // The probes at 11.2 s and 12.7 s fall on either side of the half of step 1, which runs 15
        // s at age 4 and is under way by 4.2 s.
        Assert.Contains("warning off", host.Run("wait 7"));
        Assert.Contains("warning " + warning, host.Run("wait 1.5"));
        host.Run("wait 2");
        Assert.False(host.taWarning.enabled);
        // At 19.7 s step 2 has begun with a full timer and count, stars and warning back at their
        // start values.
        Assert.Contains("step 2 | 위 바깥쪽 | timer 15 | count 0 | stars 0 | warning off", host.Run("wait 5"));
    }
}
