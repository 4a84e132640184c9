// Stand-in for NGUI's TweenPosition: a tween of a guide's brush or character.
public class TweenPosition : UITweener
{
}
