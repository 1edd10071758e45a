// Stand-in for the Spine runtime (outside code, not rebuilt; the skeleton art is missing): animations are
// known by name, made on first request with a placeholder length, and played by time.
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length) System.Array.Resize(ref Items, Count + 1);
            Items[Count++] = item;
        }
    }

    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class SkeletonData
    {
        public static float PlaceholderDuration = 1f;

        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < Animations.Count; i++)
                if (Animations.Items[i].name == animationName) return Animations.Items[i];
            // An unknown name makes and keeps a new animation of PlaceholderDuration; the Spine
            // runtime returns null here, and its SetAnimation throws for an unknown name.
            Animation made = new Animation(animationName, PlaceholderDuration);
            Animations.Add(made);
            return made;
        }
    }

    public class Skeleton
    {
        public SkeletonData data;
        internal object owner;

        public Skeleton(SkeletonData data) { this.data = data; }

        // No bones without the art, so nothing to reset.
        public void SetToSetupPose() { }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        internal bool loop, completed;
        internal float time;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        public readonly SkeletonData Data;
        internal object owner;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { Data = data; }

        public bool GetIsCompleteNull() { return Complete == null; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = new TrackEntry { Animation = Data.FindAnimation(animationName), loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public void ClearTracks() { tracks.Clear(); }

        // A non-looping entry raises Complete once when its animation's length has passed, then holds.
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                entry.time += delta;
                // Spine also raises Complete each time a looping entry ends a loop; here looping
                // entries never do.
                if (entry.loop || entry.completed || entry.time < entry.Animation.duration) continue;
                entry.completed = true;
                if (Complete != null) Complete(entry);
            }
        }
    }
}

namespace Spine.Unity
{
    using UnityEngine;

    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton;

        public SkeletonRenderer() { Initialize(); }

        // A copy made by Instantiate starts with the original's runtime objects; it gets its own here.
        protected virtual bool HasOwnRuntime() { return skeleton != null && skeleton.owner == this; }

        protected virtual void Awake() { if (!HasOwnRuntime()) Initialize(); }

        /// <summary>
        /// The Spine runtime builds the skeleton from the renderer's skeleton data asset; here the
        /// data starts empty and fills only through FindAnimation.
        /// </summary>
        public virtual void Initialize() { skeleton = new Skeleton(new SkeletonData()) { owner = this }; }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState state;
        // The animation the art starts with (set with the art, played on Awake).
        public string AnimationName;
        public bool loop;

        protected override void Awake()
        {
            base.Awake();
            if (!string.IsNullOrEmpty(AnimationName)) state.SetAnimation(0, AnimationName, loop);
        }

        protected override bool HasOwnRuntime() { return base.HasOwnRuntime() && state != null && state.owner == this; }

        public override void Initialize()
        {
            base.Initialize();
            state = new AnimationState(skeleton.data) { owner = this };
        }

        void Update() { if (state != null) state.Update(Time.deltaTime); }
    }
}
