// Stand-in for Spine's SkeletonAnimation (Spine is not served here): a skeleton drawn by no renderer here, with its
// animation state and its colour's alpha.
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState state;
        public Skeleton skeleton;

        // The animation track 0 plays now.
        public string AnimationName
        {
            get { return state.current; }
            set { state.SetAnimation(0, value, true); }
        }

        // A clone gets a state of its own, starting on its original's animation.
        private void Awake()
        {
            state = new AnimationState { current = state == null ? null : state.current };
            skeleton = new Skeleton();
        }

        private void Update()
        {
            state.Update(UnityEngine.Time.deltaTime);
        }
    }
}
