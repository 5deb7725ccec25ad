/*
 * Checks how BM_Health_System takes damage, resists, heals, rounds and dies, on targets that start
 * at 100 health. Damage changes CurrentHealth at once. Sounds, animations, spawns and messages
 * show only after the next RunFrame, so the tests run a frame before asserting them.
 */
using UnityEngine;
using Xunit;

public class HealthTests : SceneTest
{
	[Fact]
	public void AHitLowersHealthAndPlaysTheHurtEffects()
	{
		BM_Health_System health = Target(2, 0, 0);
		health.SpawnOnHurt = Prefab("Blood");
		health.SendMessageOnBeingHit = true;
		Recorder receiver = Make("Alarm").AddComponent<Recorder>();
		health.HitMessageReciever2 = receiver.gameObject;
		Host.RunFrame();
		Damage(health, 20);
		Assert.Equal(80, health.CurrentHealth);
		Assert.Equal(0, Lines("sound: Hurt"));
		Host.RunFrame();
		Assert.Equal(1, Lines("sound: Hurt at (2, 0, 0)"));
		Assert.True(health.AnimationsObject.IsPlaying("Hit_Animation1"));
		Near(new Vector3(2, 0, 0), GameObject.Find("Blood(Clone)").transform.position);
		Assert.Equal(1, receiver.Hits);
	}

	[Fact]
	public void EachDamageTypeHasItsOwnResistance()
	{
		BM_Health_System health = Target();
		health.CurrentHealth = 1000;
		health.MaxHealth = 1000;
		for (int type = 0; type <= 10; type++)
		{
			// Sets ResistAgainstType0 to ResistAgainstType10 by reflection to 0, 10, and so on up
			// to 100 percent.
			typeof(BM_Health_System).GetField("ResistAgainstType" + type).SetValue(health, (float)type * 10);
		}
		Host.RunFrame();
		for (int type = 0; type <= 10; type++)
		{
			float before = health.CurrentHealth;
			Damage(health, 10, type);
			// Type t with 10t percent resistance loses 10 - t, so type 10 at 100 percent loses
			// nothing.
			Assert.Equal(10 - type, before - health.CurrentHealth);
		}
		Damage(health, 10, 11);
		Damage(health, 10, -1);
		// Types 0 to 10 take 10 + 9 + ... + 0 = 55, so 1000 - 55 = 945; types 11 and -1 must
		// change nothing.
		Assert.Equal(945, health.CurrentHealth);
	}

	[Fact]
	public void AResistanceOver100HealsUpToMaxHealth()
	{
		BM_Health_System health = Target();
		health.CurrentHealth = 95;
		health.ResistAgainstType3 = 150;
		Host.RunFrame();
		Damage(health, 20, 3);
		// A resistance of 150 percent turns 20 damage into a gain of 10, from 95 to 105. The next
		// frame clamps it to MaxHealth 100.
		Assert.Equal(105, health.CurrentHealth);
		Host.RunFrame();
		Assert.Equal(100, health.CurrentHealth);
		Assert.Equal(1, Lines("sound: Heal"));
		Assert.Equal(0, Lines("sound: Hurt"));
		// A heal plays the Heal sound but neither the Hurt sound nor any animation.
		Assert.False(health.AnimationsObject.isPlaying);
	}

	[Fact]
	public void DamageIsRoundedToStepsOfOneOverRoundUpTo()
	{
		BM_Health_System health = Target();
		health.ResistAgainstType1 = 25;
		Host.RunFrame();
		Damage(health, 12.34f, 1);
		// Taking 25 percent off 12.34 leaves 9.255, which rounds to whole steps as 9, giving 91.
		Assert.Equal(91, health.CurrentHealth, 3);
		health.RoundUpTo = 10;
		Damage(health, 12.34f, 1);
		// RoundUpTo 10 makes the steps 0.1, so 9.255 becomes 9.3 and 91 - 9.3 = 81.7.
		Assert.Equal(81.7f, health.CurrentHealth, 3);
	}

	[Fact]
	public void DeathRunsOnceWithEveryDeathStep()
	{
		BM_Health_System health = Target(0, 0, 5);
		GameObject target = health.gameObject;
		health.StopNavMeshAgent = target.AddComponent<NavMeshAgent>();
		health.ObjectToSpawnOnDeath2 = Prefab("Corpse");
		health.ObjectToDestroyOnDeath3 = Make("Healthbar");
		health.ComponentToDestroyOnDeath4 = Box(target);
		health.DeathHasAnimation = true;
		health.SendMessageOnDeath = true;
		Recorder receiver = Make("Game Manager").AddComponent<Recorder>();
		health.DeathMessageReciever5 = receiver.gameObject;
		health.DeleteOnDeath = true;
		health.DeletionDelay = 1;
		Host.RunFrame();
		Damage(health, 150);
		Host.RunFrame();
		Assert.Equal(1, Lines("sound: Death at (0, 0, 5)"));
		Assert.Equal(0, Lines("sound: Hurt"));
		Assert.Null(target.GetComponent<NavMeshAgent>());
		Near(new Vector3(0, 0, 5), GameObject.Find("Corpse(Clone)").transform.position);
		Assert.Null(GameObject.Find("Healthbar"));
		Assert.True(health.ComponentToDestroyOnDeath4 == null);
		Assert.True(health.AnimationsObject.IsPlaying("Death"));
		Assert.Equal(1, receiver.Deaths);
		// Damage after death must not start a second death: the Death sound, the Deaths count and
		// the corpses all stay at one.
		Damage(health, 10);
		Host.Run(0.98f);
		Assert.True(target != null);
		Host.RunFrame();
		// DeletionDelay 1 is counted from the death: the target still exists after a frame and
		// 0.98 seconds and is gone on the next frame.
		Assert.True(target == null);
		Assert.Equal(1, Lines("sound: Death"));
		Assert.Equal(0, Lines("sound: Hurt"));
		Assert.Equal(1, receiver.Deaths);
		Assert.Equal(1, Count("Corpse(Clone)"));
	}

	[Fact]
	public void AMissingAnimationOrSoundSourceSkipsOnlyItsOwnSteps()
	{
		BM_Health_System unanimated = Target();
		// With no animation object, a hit still plays its Hurt sound.
		unanimated.AnimationsObject = null;
		GameObject corpse = Prefab("Corpse");
		var silent = new BM_Health_System[5];
		for (int i = 0; i < silent.Length; i++)
		{
			silent[i] = Target(10 + 2 * i);
			silent[i].SoundSource = null;
			silent[i].MaxDeathSounds = 5;
			silent[i].ObjectToSpawnOnDeath1 = corpse;
		}
		Host.RunFrame();
		Damage(unanimated, 20);
		foreach (BM_Health_System health in silent)
		{
			Damage(health, 150);
		}
		Host.RunFrame();
		// The one Hurt line comes from the unanimated target. The five targets with no sound
		// source die without sound but still spawn their corpses.
		Assert.Equal(1, Lines("sound: Hurt"));
		Assert.Equal(silent.Length, Count("Corpse(Clone)"));
	}
}
