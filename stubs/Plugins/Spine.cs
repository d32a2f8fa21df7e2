// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton graphic that keeps its data; no animation plays, nothing is drawn.
namespace Spine
{
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop) { }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object { }

    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;

        public AnimationState AnimationState { get; } = new AnimationState();

        public void Initialize(bool overwrite) { }
    }
}
