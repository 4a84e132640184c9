// Stand-in for Spine's Skeleton: only its colour's alpha is kept.
namespace Spine
{
    public class Skeleton
    {
        public float a = 1f;
    }
}
