/*
 * Checks BM_Damage_Area_System attacks against health targets, plain colliders and the sound log
 * in the scene host. Area builds a blast at the origin facing +z with range 5, damage 10 of type 2
 * against layer 8, and no timed destruction. Each test then switches on one feature and runs the
 * host. Results are read from target health, recorded messages, clones counted by name and sound
 * log lines.
 */
using UnityEngine;
using Xunit;

public class DamageAreaTests : SceneTest
{
	// An area at the origin facing +z, 5 units of range, damaging layer 8.
	static BM_Damage_Area_System Area(float angle = 90)
	{
		BM_Damage_Area_System area = Make("Blast").AddComponent<BM_Damage_Area_System>();
		area.Range = 5;
		area.Angle = angle;
		area.DamageLayers = 1 << 8;
		area.Damage = 10;
		area.DamageType = 2;
		area.DestroyAfterTime = false;
		return area;
	}

	[Fact]
	public void AnAttackHitsWhatLiesWithinRangeAndAngleAfterTheDelay()
	{
		BM_Damage_Area_System area = Area();
		area.AttackDelay = 0.1f;
		area.AppliesForce = true;
		area.Force = 2;
		area.Blood = Prefab("Blood");
		area.MissSparks = Prefab("Sparks");
		area.HasTargetHitSounds = true;
		area.MaxTargetHitSounds = 1;
		area.TargetHitSound1 = Clip("Slash");
		area.HasEviromentHitSounds = true;
		area.MaxEnviromentHitSounds = 1;
		area.EnviromentHitSound1 = Clip("Clang");
		// Front lies inside range and angle, behind is 180 degrees off the facing, and far is 7
		// units out, past the range of 5.
		BM_Health_System front = Target(0, 0, 3), behind = Target(0, 0, -3), far = Target(0, 0, 7);
		GameObject crate = Make("Crate", 1, 0, 3);
		crate.layer = 8;
		Box(crate);
		crate.AddComponent<Rigidbody>().isKinematic = true;
		Recorder crateHits = crate.AddComponent<Recorder>();
		// Running exactly the AttackDelay is not enough; the hit shows on the following frame.
		Host.Run(0.1f);
		Assert.Equal(100, front.CurrentHealth);
		Host.RunFrame();
		Assert.Equal(90, front.CurrentHealth);
		Assert.Equal(100, behind.CurrentHealth);
		Assert.Equal(100, far.CurrentHealth);
		// The crate has no health system and receives damage 10 and type 2 packed into one
		// Vector2.
		Assert.Equal(new Vector2(10, 2), Assert.Single(crateHits.Packs));
		// The velocity equals the crate's offset (1, 0, 3) from the area times Force 2.
		Near(new Vector3(2, 0, 6), crate.rigidbody.velocity);
		// The blood appears 2.5 units out, half a unit in front of the target's centre at z = 3 on
		// the side facing the area. The hit sound is logged at the same point.
		Near(new Vector3(0, 0, 2.5f), GameObject.Find("Blood(Clone)").transform.position);
		Assert.Equal(1, Count("Blood(Clone)"));
		Assert.Equal(1, Count("Sparks(Clone)"));
		Assert.Equal(1, Lines("sound: Slash at (0, 0, 2.5)"));
		Assert.Equal(1, Lines("sound: Clang"));
	}

	[Fact]
	public void TheObstacleCheckSparesWhatHidesBehindAnotherCollider()
	{
		BM_Damage_Area_System area = Area(360);
		area.PerformObstacleCheck = true;
		area.ObstacleCheckLayers = 1 << 8 | 1 << 10;
		BM_Health_System hidden = Target(0, 0, 4), seen = Target(0, 0, -4);
		// An angle of 360 covers every direction, so only the obstacle check can spare the target
		// hidden behind this wall at z = 2.
		GameObject wall = Make("Wall", 0, 0, 2);
		wall.layer = 10;
		Box(wall).size = new Vector3(3, 3, 0.2f);
		Host.Run(0.1f);
		Assert.Equal(100, hidden.CurrentHealth);
		Assert.Equal(90, seen.CurrentHealth);
	}

	[Theory]
	[InlineData(false, 90, 90)]
	[InlineData(true, 50, 80)]
	public void AConstantAttackHitsEachObjectOnceUnlessMultihit(bool multihit, float health, float laterHealth)
	{
		BM_Damage_Area_System area = Area();
		area.AttackConstantly = true;
		area.AttackRepeatInterval = 0.2f;
		area.Multihit = multihit;
		BM_Health_System target = Target(0, 0, 3);
		// In range but outside the angle until it steps in front of the area.
		BM_Health_System later = Target(3, 0, 0);
		Host.Run(0.5f);
		// The point (0, 1, 3) is about 18 degrees off the facing and about 3.2 units away, inside
		// both limits.
		later.transform.position = new Vector3(0, 1, 3);
		Host.Run(0.4f);
		// With a 0.2-second interval over 0.9 seconds, multihit gives the first target five hits
		// (100 - 50) and the late one two (100 - 20). Without multihit, each takes a single 10.
		Assert.Equal(health, target.CurrentHealth);
		Assert.Equal(laterHealth, later.CurrentHealth);
	}

	[Fact]
	public void SoundsTheSimulatedEnviromentHitAndTheAreasLifetime()
	{
		// The area hits the wall; the one at x=10 meets nothing; the one at x=20 hits a wall
		// without MissSparks.
		BM_Damage_Area_System area = Area(), miss = Area(), bare = Area();
		miss.transform.position = new Vector3(10, 0, 0);
		bare.transform.position = new Vector3(20, 0, 0);
		foreach (BM_Damage_Area_System hitscan in new[] { area, miss, bare })
		{
			hitscan.SimulateEnviromentHit = true;
			hitscan.SimEnviroment = 1 << 10;
			hitscan.HasEviromentHitSounds = true;
			hitscan.MaxEnviromentHitSounds = 1;
			hitscan.EnviromentHitSound1 = Clip("Clang");
		}
		area.MissSparks = Prefab("Sparks");
		area.SoundSource = area.gameObject.AddComponent<AudioSource>();
		area.SpawnSound = Clip("Boom");
		area.ConstantSound = Clip("Hum", 0.2f);
		area.DestroyAfterTime = true;
		area.DestroyAfter = 1;
		foreach (float x in new[] { 0f, 20f })
		{
			GameObject wall = Make("Wall", x, 0, 4);
			wall.layer = 10;
			Box(wall);
		}
		Host.RunFrame();
		Assert.Equal(1, Lines("sound: Boom"));
		// The wall at z = 4 is a unit box, so the simulated hit lands on its near face at z = 3.5.
		Near(new Vector3(0, 0, 3.5f), GameObject.Find("Sparks(Clone)").transform.position);
		// There is one Clang per wall. The area at x = 10 meets nothing and stays silent, and the
		// one without MissSparks still sounds.
		Assert.Equal(2, Lines("sound: Clang"));
		Assert.Equal(1, Lines("sound: Clang at (0, 0, 3.5)"));
		Assert.Equal(1, Lines("sound: Clang at (20, 0, 3.5)"));
		Host.Run(0.98f);
		Assert.True(area != null);
		// A Hum clip 0.2 seconds long plays five times over about one second of life.
		Assert.Equal(5, Lines("sound: Hum"));
		Host.RunFrame();
		Assert.True(area == null);
		// Boom is still counted once, so the spawn sound plays only at the start.
		Assert.Equal(1, Lines("sound: Boom"));
	}
}
