// Stand-in for the Spine runtime (skeletons, animation state, atlas attachments) and its Unity
// component SkeletonAnimation. Nothing is drawn: it keeps bones, slots and the playing animation.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items;
        public int Count => Items.Length;
    }

    public class Bone
    {
        public float x, y;
    }

    public class Attachment { }

    public class Slot
    {
        public string name;
        public Attachment Attachment;
    }

    public class Skeleton
    {
        public bool FlipX;
        public ExposedList<Bone> bones;
        public List<Slot> slots;

        /// <summary>null when the skeleton has no such slot.</summary>
        public Slot FindSlot(string slotName) => slots.FirstOrDefault(s => s.name == slotName);
    }

    public class Animation
    {
        public string name;
        public float duration;
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        internal float time;
    }

    public delegate void TrackEntryDelegate(TrackEntry entry);

    public class AnimationState
    {
        readonly Dictionary<string, float> animations;
        TrackEntry current;
        public event TrackEntryDelegate Complete;

        public AnimationState(Dictionary<string, float> animations) { this.animations = animations; }

        public TrackEntry GetCurrent(int trackIndex) => current;

        /// <summary>An unknown name throws, as the runtime does.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (!animations.TryGetValue(animationName, out var duration)) throw new ArgumentException("Animation not found: " + animationName);
            return current = new TrackEntry { animation = new Animation { name = animationName, duration = duration }, loop = loop };
        }

        /// <summary>Complete comes each time the playing animation reaches its end, each loop included.</summary>
        public void Update(float delta)
        {
            var entry = current;
            if (entry == null) return;
            float before = entry.time, duration = entry.animation.duration;
            entry.time += delta;
            bool ended = entry.loop ? Math.Floor(entry.time / duration) > Math.Floor(before / duration) : before < duration && entry.time >= duration;
            if (ended) Complete?.Invoke(entry);
        }
    }

    public class Skin { }

    public class AtlasRegion
    {
        public string name;
        public int width, height;
    }

    public class Atlas
    {
        public List<AtlasRegion> regions;
    }

    public class RegionAttachment : Attachment
    {
        public float RegionOriginalWidth, RegionOriginalHeight, Width, Height;
        public float[] Offset = new float[8];

        /// <summary>Corners of the region around the bone, from Width and Height.</summary>
        public void UpdateOffset()
        {
            float x = Width / 2, y = Height / 2;
            Offset = new[] { -x, -y, -x, y, x, y, x, -y };
        }
    }

    public class AtlasAttachmentLoader
    {
        readonly Atlas[] atlases;

        public AtlasAttachmentLoader(params Atlas[] atlases) { this.atlases = atlases; }

        /// <summary>An unknown region throws, as the runtime does.</summary>
        public RegionAttachment NewRegionAttachment(Skin skin, string name, string path)
        {
            var region = atlases.SelectMany(a => a.regions).FirstOrDefault(r => r.name == path)
                ?? throw new ArgumentException("Region not found in atlas: " + path);
            return new RegionAttachment { RegionOriginalWidth = region.width, RegionOriginalHeight = region.height };
        }
    }
}

namespace Spine.Unity
{
    /// <summary>What a skeleton file holds: bones with x and y, slot names, animations with their duration.</summary>
    public class SkeletonDataAsset
    {
        public float scale = 1;
        public Vector2[] bones = new Vector2[0];
        public string[] slots = new string[0];
        public Dictionary<string, float> animations = new Dictionary<string, float>();
    }

    public class AtlasAsset
    {
        public List<AtlasRegion> regions = new List<AtlasRegion>();

        public Atlas GetAtlas() => new Atlas { regions = regions };
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        [SerializeField] string _animationName;
        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] public AnimationState state;

        /// <summary>A new name starts on track 0 with loop; the name already playing does nothing.</summary>
        public string AnimationName
        {
            get => state?.GetCurrent(0)?.animation.name ?? _animationName;
            set
            {
                if (state != null && AnimationName == value) return;
                _animationName = value;
                state?.SetAnimation(0, value, loop);
            }
        }

        void Awake()
        {
            skeleton = new Skeleton
            {
                bones = new ExposedList<Bone> { Items = skeletonDataAsset.bones.Select(b => new Bone { x = b.x, y = b.y }).ToArray() },
                slots = skeletonDataAsset.slots.Select(s => new Slot { name = s }).ToList()
            };
            state = new AnimationState(skeletonDataAsset.animations);
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        void Update() => state.Update(Time.deltaTime);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAtlasRegion : Attribute { }
}
