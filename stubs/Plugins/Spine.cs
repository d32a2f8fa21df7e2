// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton graphic that keeps its data and the animation set, nothing is drawn.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string Animation { get; internal set; }
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = new TrackEntry { TrackIndex = trackIndex, Animation = animationName, Loop = loop };
            tracks[trackIndex] = e;
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null;
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object { }

    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;

        public AnimationState AnimationState { get; private set; } = new AnimationState();

        // Rebuilds the state; the starting animation, if any, is set on track 0.
        public void Initialize(bool overwrite)
        {
            if (!overwrite && AnimationState != null) return;
            AnimationState = new AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation))
                AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }
    }
}
