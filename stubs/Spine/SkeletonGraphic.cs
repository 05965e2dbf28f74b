// Stand-in for Spine's Unity runtime (Spine.Unity): SkeletonGraphic keeps its skin, animation, loop and time scale.
namespace Spine
{
    public class TrackEntry
    {
        public string Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        public float TimeScale { get; set; } = 1f;
        public TrackEntry Current { get; private set; }
        /// <summary>
        /// Ignores the track index and keeps one entry, unlike Spine's per-track entries.
        /// </summary>
        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            return Current = new TrackEntry { Animation = name, Loop = loop };
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public string initialSkinName;
        public float timeScale = 1f;
        public AnimationState AnimationState { get; private set; } = new AnimationState();
        public void Initialize(bool overwrite) { }
    }
}
