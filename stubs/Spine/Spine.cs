// Stand-in for the Spine runtime (spine-unity by Esoteric Software; not available here): records the skin and the animations set, nothing is drawn.
using System;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string AnimationName { get; internal set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1f;
    }

    public class AnimationState
    {
        /// <summary>
        /// Tracks are fixed at eight, so an index of 8 or more throws here, while Spine grows its
        /// track list and GetCurrent gives null there.
        /// </summary>
        readonly TrackEntry[] tracks = new TrackEntry[8];
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
            => tracks[trackIndex] = new TrackEntry { AnimationName = animationName, Loop = loop };
        /// <summary>
        /// The delay is ignored and the new entry replaces the current one at once, while Spine
        /// queues it to play after the current track entry.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
            => SetAnimation(trackIndex, animationName, loop);
        public TrackEntry GetCurrent(int trackIndex) => tracks[trackIndex];
        public void ClearTracks() => Array.Clear(tracks);
    }

    public class Skeleton
    {
        public string SkinName { get; private set; }
        public void SetSkin(string skinName) => SkinName = skinName;
        public void SetSlotsToSetupPose() { }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpineAnimation : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpineSkin : Attribute { }

    public class SkeletonAnimation : MonoBehaviour
    {
        public string initialSkinName;
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();
        public string AnimationName
        {
            get => AnimationState.GetCurrent(0)?.AnimationName;
            set => AnimationState.SetAnimation(0, value, AnimationState.GetCurrent(0)?.Loop ?? false);
        }
    }

    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public string initialSkinName;
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();
    }
}
