// Stand-in for the Spine runtime for Unity: SkeletonAnimation and its AnimationState.
// Not the runtime: only the members the project calls, written from those calls. The skeleton
// data is art that the project does not ship: a blank placeholder, in which every animation lasts
// AnimationState.Length seconds.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	/// <summary>
	/// What plays on track 0. SetAnimation replaces it and clears the queue; AddAnimation queues
	/// behind it. Once the current animation has run its length, the next queued one plays; a
	/// non-looping one with nothing queued stays on its last frame.
	/// </summary>
	public class AnimationState
	{
		public const float Length = 1f;

		class Entry
		{
			public string name;
			public float time;
		}

		readonly SkeletonAnimation skeleton;
		readonly Queue<Entry> queue = new Queue<Entry>();
		Entry current;

		internal AnimationState(SkeletonAnimation skeleton) { this.skeleton = skeleton; }

		internal string CurrentName { get { return current != null ? current.name : null; } }

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			queue.Clear();
			Play(new Entry { name = animationName });
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var entry = new Entry { name = animationName };
			if (current == null) Play(entry); else queue.Enqueue(entry);
		}

		void Play(Entry entry)
		{
			current = entry;
			Engine.Log("animation: " + skeleton.name + " " + entry.name);
		}

		internal void Update(float delta)
		{
			if (current == null) return;
			current.time += delta;
			while (current.time >= Length && queue.Count > 0)
			{
				float over = current.time - Length;
				Play(queue.Dequeue());
				current.time = over;
			}
		}
	}
}

public class SkeletonAnimation : MonoBehaviour
{
	public bool loop;
	public float timeScale = 1f;
	public Spine.AnimationState state;

	public SkeletonAnimation() { state = new Spine.AnimationState(this); }

	/// <summary>The animation on track 0; setting it plays that animation with the current loop.</summary>
	public string AnimationName
	{
		get { return state.CurrentName; }
		set { state.SetAnimation(0, value, loop); }
	}

	void Update() { state.Update(Time.deltaTime * timeScale); }
}
