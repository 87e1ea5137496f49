// Stand-in for Unity's media: AudioClip and AudioSource (a clip plays for its length in engine time; nothing
// is heard), Animation, AnimationState and AnimationClip (named states advanced by engine time; no skinning),
// Texture, TextAsset.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get; private set; }

		public AudioClip(string name, float length, int frequency)
		{
			this.name = name;
			this.length = length;
			this.frequency = frequency;
		}
	}

	public class AudioSource : Component
	{
		AudioClip audioClip;
		bool playing;
		float position;
		float startedAt;

		public bool mute { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;

		public AudioClip clip
		{
			get { return audioClip; }
			set { Stop(); audioClip = value; }
		}

		public float time
		{
			get { return playing ? position + Time.time - startedAt : position; }
			set { position = value; startedAt = Time.time; }
		}

		public int timeSamples
		{
			get { return audioClip ? (int)(time * audioClip.frequency) : 0; }
			set { time = audioClip ? (float)value / audioClip.frequency : 0; }
		}

		public bool isPlaying
		{
			get
			{
				if (playing && (!audioClip || time >= audioClip.length)) Stop();
				return playing;
			}
		}

		// Plays from the current position; a clip that has ended starts again from its beginning.
		public void Play()
		{
			if (!audioClip) return;
			if (time >= audioClip.length) position = 0;
			else position = time;
			startedAt = Time.time;
			playing = true;
		}

		public void Pause()
		{
			position = time;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			position = 0;
		}
	}

	public enum WrapMode { Default, Loop }
	public enum PlayMode { StopSameLayer }

	public class AnimationClip : Object
	{
		public float length { get; private set; }
		public float frameRate { get; private set; }

		public AnimationClip(string name, float length, float frameRate)
		{
			this.name = name;
			this.length = length;
			this.frameRate = frameRate;
		}
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; internal set; }

		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	public class Animation : Component, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		// Stops the other states of its layer; a state that is not playing starts from where it stands.
		public void Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("Animation state not found: " + animation);
				return;
			}
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer) Rewind(s);
			state.enabled = true;
		}

		// No blending here: the fade ends at once.
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in states) Rewind(s);
		}

		static void Rewind(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		// A state that does not loop stops and rewinds at its end.
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += s.speed * deltaTime;
				if (s.wrapMode != WrapMode.Loop && s.time >= s.clip.length) Rewind(s);
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}
	}
}
