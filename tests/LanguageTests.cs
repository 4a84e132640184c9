/*
 * Checks that the language given with --lang, or changed during a session, picks the step label,
 * the voice clip folder and the ready animation. Each case starts a fresh Host and reads what 0.1
 * s of play prints. The clip folder is Sounds/ment_ plus the code as given, so es_angle and es
 * share label and animation but not folder.
 */
using Xunit;

public class LanguageTests
{
    [Theory]
    [InlineData("kr", "아래 바깥쪽", "animation_k")]
    [InlineData("en", "Outer of the Bottom", "animation_e")]
    [InlineData("zh-CN", "刷一刷外侧下牙齿", "animation_c")]
    [InlineData("jp", "下の歯の外側", "animation_j")]
    [InlineData("es_angle", "Dientes de abajo (por afuera)", "animation_sp")]
    [InlineData("es", "Dientes de abajo (por afuera)", "animation_sp")]
    [InlineData("pt", "Dentes abaixo (fora)", "animation_po")]
    [InlineData("de", "Untere Zähne (aussen)", "animation_g")]
    public void StartFollowsTheLanguage(string lang, string label, string animation)
    {
        Host host = new Host("--lang", lang);
        string printed = Play.Printed(host, "wait 0.1");
        Assert.Contains("step 0 | " + label + " |", printed);
        Assert.Contains("♪ Sounds/ment_" + lang + "/2", printed);
        Assert.Equal(animation, host.scene.panelStart.transform.Find("saReady").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
    }

    [Fact]
    public void LanguageChangeReachesTheNextStep()
    {
        Host host = new Host("--age", "4");
        host.Run("wait 6");
        // The switch comes at 6 s, during step 1, and 14 s later step 2 must print its English
        // label and clip 4.
        string printed = Play.Printed(host, "lang en", "wait 14");
        Assert.Contains("step 2 | Outer of the Top |", printed);
        Assert.Contains("♪ Sounds/ment_en/4", printed);
    }
}
