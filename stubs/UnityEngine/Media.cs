// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: sound, animation,
// light, rendering and navigation, written from the scripts' calls. There is no sound device and
// no camera: each sound started writes a line, and the host sets what a renderer shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Host: a sound with a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		double playingUntil = -1;

		/// <summary>True while what Play() started has time left.</summary>
		public bool isPlaying => !Host.Reached(playingUntil);

		public void Play()
		{
			if (clip != null)
			{
				Sound(clip, transform.position);
				playingUntil = Host.Now + clip.length;
			}
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null)
			{
				Sound(oneShot, transform.position);
			}
		}

		public void Stop() => playingUntil = -1;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null)
			{
				Sound(clip, position);
			}
		}

		static void Sound(AudioClip clip, Vector3 position) => Host.Write("sound: " + clip.name + " at " + position);
	}

	/// <summary>Host: an animation with a length in seconds.</summary>
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		double startedAt;

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		/// <summary>Starts that clip from its start and stops the others.</summary>
		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation))
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			startedAt = Host.Now;
			return true;
		}

		/// <summary>Sets the playing clip back to its start.</summary>
		public void Rewind() => startedAt = Host.Now;

		/// <summary>A clip stops once its length has played.</summary>
		public bool IsPlaying(string name) => playing == name && isPlaying;

		public bool isPlaying => playing != null && !Host.Reached(startedAt + clips[playing].length);

		internal override void CopyState(Component from) => clips = new Dictionary<string, AnimationClip>(((Animation)from).clips);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		/// <summary>Host: whether a camera sees it; no camera renders here.</summary>
		public bool isVisible;

		/// <summary>Host: the materials shared with other renderers.</summary>
		public Material[] sharedMaterials = new Material[0];

		Material[] own;

		/// <summary>This renderer's own copies of its materials, made on the first read.</summary>
		public Material[] materials
		{
			get
			{
				own ??= sharedMaterials.Select(m => new Material { name = m.name + " (Instance)", color = m.color }).ToArray();
				return own.ToArray();
			}
		}
	}

	public class NavMeshAgent : Behaviour
	{
	}
}
