// Stand-in for Spine's AnimationState: what track 0 plays now, and the animation queued to follow it.
namespace Spine
{
    public class AnimationState
    {
        internal string current;
        private string next;
        private float delay;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            next = null;
        }

        /// <summary>
        /// Keeps one queued animation, which a later call replaces, unlike Spine's queue.
        /// </summary>
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            next = animationName;
            this.delay = delay;
        }

        internal void Update(float deltaTime)
        {
            delay -= deltaTime;
            if (next != null && delay <= 0)
            {
                current = next;
                next = null;
            }
        }
    }
}
