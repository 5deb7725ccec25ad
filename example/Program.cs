// The start: does the host's part and no more. It builds one small level out of the scripts, a
// weapon that fires at a target, runs it on the engine stand-in and prints what happens.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		BM_Health_System health = ExampleLevel.Build();
		GameObject target = health.gameObject;
		float shown = health.CurrentHealth;
		Console.WriteLine("target health: " + shown);
		for (int frame = 0; frame < 200 && target != null; frame++)
		{
			Host.RunFrame();
			if (health.CurrentHealth != shown)
			{
				shown = health.CurrentHealth;
				Console.WriteLine("t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s: target health: " + shown + (shown <= 0 ? " (dead)" : ""));
			}
		}
		Console.WriteLine(target == null ? "the target is gone" : "the target still stands");
	}
}

/// <summary>The level: a weapon that fires a bullet every half second at a target 10 units ahead.</summary>
public static class ExampleLevel
{
	/// <summary>Builds the level and returns the target's health.</summary>
	public static BM_Health_System Build()
	{
		const int TargetLayer = 8;

		var bullet = new GameObject("Bullet");
		bullet.AddComponent<Rigidbody>();
		BoxCollider bulletBox = bullet.AddComponent<BoxCollider>();
		bulletBox.isTrigger = true;
		bulletBox.size = new Vector3(0.2f, 0.2f, 0.2f);
		BM_ProjectileSystem projectile = bullet.AddComponent<BM_ProjectileSystem>();
		projectile.Speed = 40;
		projectile.HitAgainst = 1 << TargetLayer;
		projectile.DealsDamage = true;
		projectile.Damage = 25;
		projectile.TargetHitSound = new AudioClip { name = "Impact", length = 0.2f };
		projectile.DestroyIfNoHits = true;
		projectile.DestroyDelayWithNoHit = 5;
		projectile.DebugShowHit = true;
		Host.MarkPrefab(bullet);

		var weapon = new GameObject("Weapon");
		weapon.transform.position = new Vector3(0, 1, 0);
		BM_Weapon_System weaponSystem = weapon.AddComponent<BM_Weapon_System>();
		weaponSystem.PrimaryAttack = bullet;
		weaponSystem.PrimaryInterval = 0.5f;
		weapon.AddComponent<DEMO_AutoFire_script>().Weapon_System = weaponSystem;

		var target = new GameObject("Target") { tag = "Enemy", layer = TargetLayer };
		target.transform.position = new Vector3(0, 1, 10);
		target.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Animation animation = target.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { name = "Hit", length = 0.3f }, "Hit_Animation1");
		animation.AddClip(new AnimationClip { name = "Fall", length = 1 }, "Death");
		BM_Health_System health = target.AddComponent<BM_Health_System>();
		health.SoundSource = target.AddComponent<AudioSource>();
		health.AnimationsObject = animation;
		health.HurtSound1 = new AudioClip { name = "Hurt1", length = 0.5f };
		health.DeathSound1 = new AudioClip { name = "Death1", length = 1 };
		health.DeathHasAnimation = true;
		health.DeleteOnDeath = true;
		health.DeletionDelay = 1;
		return health;
	}
}
