// Stand-in for the Spine runtime's Spine.AnimationState: per-track current and queued animations advanced by time (no skeleton, no rendering).
using System;
using System.Collections.Generic;

namespace Spine {
    public class TrackEntry {
        public string Name { get; }
        public bool Loop { get; }
        // Seconds this entry has played.
        public float TrackTime { get; internal set; }

        internal TrackEntry(string name, bool loop) {
            Name = name;
            Loop = loop;
        }
    }

    public class AnimationState {
        // No skeleton data is loaded, so every clip lasts this long.
        public const float ClipDuration = 1f;

        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

        // Raised when an entry stops: a non-looping clip played to its end, or any clip replaced.
        public event Action<TrackEntry> End;

        // Replaces the track's current animation and drops its queue.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
            Queue(trackIndex).Clear();
            EndCurrent(trackIndex);
            TrackEntry entry = new TrackEntry(animationName, loop);
            current[trackIndex] = entry;
            return entry;
        }

        // Queues an animation to start once the current one has played a full clip (delay 0 as the callers use it).
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
            TrackEntry entry = new TrackEntry(animationName, loop);
            if (current.TryGetValue(trackIndex, out TrackEntry playing) && playing != null)
                Queue(trackIndex).Enqueue(entry);
            else
                current[trackIndex] = entry;
            return entry;
        }

        // Host-readable: the animation playing on a track, or null.
        public TrackEntry GetCurrent(int trackIndex) {
            return current.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }

        public void Update(float delta) {
            foreach (int track in new List<int>(current.Keys)) {
                TrackEntry entry = current[track];
                if (entry == null)
                    continue;
                entry.TrackTime += delta;
                if (entry.TrackTime < ClipDuration)
                    continue;
                Queue<TrackEntry> next = Queue(track);
                if (next.Count > 0) {
                    EndCurrent(track);
                    current[track] = next.Dequeue();
                } else if (!entry.Loop) {
                    EndCurrent(track);
                }
            }
        }

        void EndCurrent(int trackIndex) {
            if (current.TryGetValue(trackIndex, out TrackEntry entry) && entry != null) {
                current[trackIndex] = null;
                End?.Invoke(entry);
            }
        }

        Queue<TrackEntry> Queue(int trackIndex) {
            if (!queued.TryGetValue(trackIndex, out Queue<TrackEntry> q)) {
                q = new Queue<TrackEntry>();
                queued.Add(trackIndex, q);
            }
            return q;
        }
    }
}
