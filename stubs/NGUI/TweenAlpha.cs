// Stand-in for NGUI's TweenAlpha: a tween of the warning's fade.
public class TweenAlpha : UITweener
{
}
