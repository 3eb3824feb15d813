// Stand-in for the Spine animation runtime: animation tracks, entries and the skeleton. Every
// animation lasts one second; nothing is posed or drawn.
using System.Collections.Generic;

namespace Spine {
	public class TrackEntry {
		internal int trackIndex;
		internal bool loop;
		internal float startAt;		// seconds after the previous entry started (queued entries)
		internal float time;		// seconds played
		internal bool completed;
		internal TrackEntry next;

		// Raised when this non-looping entry has played for one second.
		public event AnimationState.TrackEntryDelegate Complete;
		internal void OnComplete() { if (Complete != null) Complete(this); }
	}

	public class AnimationState {
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			TrackEntry entry = new TrackEntry { trackIndex = trackIndex, loop = loop };
			tracks[trackIndex] = entry;
			return entry;
		}

		// Queues after the track's last entry: delay > 0 counts from that entry's start, else from
		// its end. On an empty track it starts after delay.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
			TrackEntry entry = new TrackEntry { trackIndex = trackIndex, loop = loop };
			TrackEntry last;
			if (!tracks.TryGetValue(trackIndex, out last)) {
				entry.time = -System.Math.Max(delay, 0f);
				tracks[trackIndex] = entry;
				return entry;
			}
			while (last.next != null) last = last.next;
			entry.startAt = delay > 0f ? delay : 1f + delay;
			last.next = entry;
			return entry;
		}

		public void Update(float delta) {
			foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values)) {
				entry.time += delta;
				if (!entry.loop && !entry.completed && entry.time >= 1f - 0.0001f) {
					entry.completed = true;
					entry.OnComplete();
				}
				TrackEntry current;
				if (entry.next != null && entry.time >= entry.next.startAt
					&& tracks.TryGetValue(entry.trackIndex, out current) && current == entry) {
					entry.next.time = entry.time - entry.next.startAt;
					tracks[entry.trackIndex] = entry.next;
				}
			}
		}
	}

	public class Skeleton {
		public void SetSkin(string skinName) {
		}

		public void SetSlotsToSetupPose() {
		}
	}
}
