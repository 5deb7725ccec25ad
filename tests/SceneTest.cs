using System.Collections.Generic;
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

	/// <summary>
	/// A target tagged Enemy, as a level holds one: a box, BM_Health_System with its sound source,
	/// hurt, heal and death sounds, and an Animation with the Hit_Animation1 and Death clips.
	/// </summary>
	protected static BM_Health_System Target(float x = 0, float y = 0, float z = 0)
	{
		GameObject target = Make("Target", x, y, z);
		target.tag = "Enemy";
		target.layer = 8;
		Box(target);
		Animation animation = target.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { length = 0.3f }, "Hit_Animation1");
		animation.AddClip(new AnimationClip { length = 1 }, "Death");
		BM_Health_System health = target.AddComponent<BM_Health_System>();
		health.SoundSource = target.AddComponent<AudioSource>();
		health.AnimationsObject = animation;
		health.HurtSound1 = Clip("Hurt");
		health.HealSound1 = Clip("Heal");
		health.DeathSound1 = Clip("Death");
		return health;
	}

	protected static void Damage(Component target, float amount, float type = 0)
	{
		target.gameObject.SendMessage("ApplyDamage", new Vector2(amount, type), SendMessageOptions.DontRequireReceiver);
	}

	protected static GameObject Prefab(string name)
	{
		GameObject prefab = Make(name);
		Host.MarkPrefab(prefab);
		return prefab;
	}

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.001f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + ", got " + actual);
	}

	/// <summary>How many live objects have this name.</summary>
	protected static int Count(string name) => Host.Objects.Count(o => o.name == name);

	/// <summary>How many lines start so: "sound: Hurt" counts the hurt sounds.</summary>
	protected static int Lines(string start) => Host.Lines.Count(line => line.StartsWith(start));
}

/// <summary>A receiver of the messages that the scripts send, counting them.</summary>
public class Recorder : MonoBehaviour
{
	public int Hits;
	public int Deaths;
	public List<Vector2> Packs = new List<Vector2>();

	public virtual void Hit() => Hits++;
	public virtual void Death() => Deaths++;
	public virtual void ApplyDamage(Vector2 pack) => Packs.Add(pack);
}
