using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, builds objects as a level would hold them and runs frames.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	protected static BoxCollider Box(GameObject owner, float size = 1, bool trigger = false)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return box;
	}

	protected static AudioClip Clip(string name, float length = 0.5f) => new AudioClip { name = name, length = length };

	/// <summary>How many lines start so: "sound: Hurt" counts the hurt sounds.</summary>
	protected static int Lines(string start) => Host.Lines.Count(line => line.StartsWith(start));
}
