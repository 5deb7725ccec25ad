/*
 * Drives BM_ProjectileSystem through frames and checks flight, gravity, damage fall-off, sounds,
 * hits, sticking and self-destruction. Projectile builds the shot, fired from the origin along +z.
 * Wall builds the thin obstacle in its path. Each test then advances time through Host and asserts
 * on positions, object counts and logged sound lines.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests : SceneTest
{
	// A projectile at the origin flying along +z, hitting layers 8 (targets) and 10 (walls).
	static BM_ProjectileSystem Projectile(float speed)
	{
		GameObject shot = Make("Arrow");
		shot.layer = 9;
		shot.AddComponent<Rigidbody>();
		Box(shot, 0.2f, true);
		BM_ProjectileSystem projectile = shot.AddComponent<BM_ProjectileSystem>();
		projectile.Speed = speed;
		projectile.HitAgainst = 1 << 8 | 1 << 10;
		projectile.DealsDamage = true;
		projectile.Damage = 10;
		return projectile;
	}

	// A thin wall across the path, 0.1 thick, its front face at z 9.95.
	static GameObject Wall()
	{
		GameObject wall = Make("Wall", 0, 0, 10);
		wall.layer = 10;
		Box(wall).size = new Vector3(4, 4, 0.1f);
		return wall;
	}

	[Fact]
	public void AProjectileFliesAtSpeedAlongItsForward()
	{
		BM_ProjectileSystem projectile = Projectile(10);
		// A 90 degree turn about y points forward along +x, so 1 second at speed 10 ends at (10,
		// 0, 0).
		projectile.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Run(1);
		Near(new Vector3(10, 0, 0), projectile.transform.position);
	}

	[Fact]
	public void GravityPullsOnlyAfterTheDelayAndTheProjectileFacesItsPath()
	{
		BM_ProjectileSystem projectile = Projectile(10);
		projectile.ApplyGravity = true;
		projectile.Gravity = 10;
		projectile.GravityDelay = 0.5f;
		projectile.FaceMoveDirection = true;
		// Until the 0.5 second delay the shot stays level and faces +z; the next half second must
		// drop it below y -1 and tilt its forward downward.
		Host.Run(0.5f);
		Assert.Equal(0, projectile.transform.position.y);
		Near(Vector3.forward, projectile.transform.forward);
		Host.Run(0.5f);
		Assert.True(projectile.transform.position.y < -1);
		Assert.True(projectile.transform.forward.y < -0.1f);
	}

	[Fact]
	public void AFastProjectileStopsAtAThinWallInsteadOfPassingThrough()
	{
		// At 1000 units a second one frame can carry the shot far past a 0.1 thick wall, so one
		// Thud and one pack of (10, 0) show it stopped there.
		BM_ProjectileSystem projectile = Projectile(1000);
		projectile.EnviromentHitSound = Clip("Thud");
		Recorder wall = Wall().AddComponent<Recorder>();
		Host.Run(0.1f);
		Assert.Equal(1, Lines("sound: Thud"));
		Assert.Equal(new Vector2(10, 0), Assert.Single(wall.Packs));
		Assert.True(projectile.gameObject == null);
	}

	[Fact]
	public void AProjectileThatHitsNothingIsGoneAfterItsDelay()
	{
		BM_ProjectileSystem projectile = Projectile(1);
		projectile.DestroyIfNoHits = true;
		projectile.DestroyDelayWithNoHit = 2;
		// At speed 1 nothing is reached, and the checks at 1.98 and 2.02 seconds bracket the 2
		// second delay.
		Host.Run(1.98f);
		Assert.True(projectile != null);
		Host.Run(0.04f);
		Assert.True(projectile == null);
	}

	[Theory]
	[InlineData(2, 5, new[] { 10, 8, 6, 5, 5 })]
	[InlineData(-3, 15, new[] { 10, 13, 15, 15, 15 })]
	public void DamageFallsOffEveryIntervalUntilTheLimit(float fallOff, float limit, int[] damage)
	{
		BM_ProjectileSystem projectile = Projectile(0);
		projectile.DamageFallOff = fallOff;
		projectile.DamageFallOffAfter = 0.5f;
		projectile.DamageFallOffInterval = 0.2f;
		projectile.DamageLimit = limit;
		// Checks fall at 0.46, 0.66, 0.86, 1.06 and 1.26 seconds, the first before the 0.5 start.
		// A fall-off of 2 gives 8 and 6, then 4 is clamped up to 5; a fall-off of -3 gives 13,
		// then 16 is clamped down to 15.
		Host.Run(0.46f);
		foreach (int expected in damage)
		{
			Assert.Equal(expected, projectile.Damage);
			Host.Run(0.2f);
		}
	}

	[Fact]
	public void TheConstantSoundLoopsUntilTheFirstHit()
	{
		BM_ProjectileSystem projectile = Projectile(10);
		projectile.SoundSource = projectile.gameObject.AddComponent<AudioSource>();
		projectile.ConstantSound = Clip("Whistle", 0.2f);
		Wall();
		// The 0.2 second clip starts at 0, 0.2 and 0.4. The shot meets the wall face near 0.985
		// seconds, so only the plays at 0.6 and 0.8 follow, for 5 in all.
		Host.Run(0.5f);
		Assert.Equal(3, Lines("sound: Whistle"));
		Host.Run(1.5f);
		Assert.Equal(5, Lines("sound: Whistle"));
	}

	[Fact]
	public void ATargetHitSendsDamageOnceSpawnsEffectsAndPushes()
	{
		BM_Health_System target = Target(0, 0, 5);
		target.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		BM_ProjectileSystem projectile = Projectile(20);
		projectile.DamageType = 3;
		target.ResistAgainstType3 = 50;
		projectile.SpawnObjectOnImpact = true;
		projectile.ImpactObject = Prefab("Explosion");
		projectile.SpawnBlood = true;
		projectile.BloodSplat = Prefab("Blood");
		projectile.TargetHitSound = Clip("Splat");
		projectile.ApplyForce = true;
		projectile.Force = 4;
		projectile.DestroyDelayAfterHit = 0.5f;
		// By 0.3 seconds the shot at speed 20 has reached the target at z 5. Its 10 type 3 damage
		// against 50 resistance costs 5 health, and the push equals Force along +z.
		Host.Run(0.3f);
		Assert.Equal(95, target.CurrentHealth);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Equal(1, Count("Blood(Clone)"));
		Assert.Equal(1, Lines("sound: Splat"));
		Near(new Vector3(0, 0, 4), target.rigidbody.velocity);
		Host.Run(0.5f);
		Assert.True(projectile.gameObject == null);
		Assert.Equal(95, target.CurrentHealth);
	}

	[Fact]
	public void StickingFollowsStickToHitObjectAndDoNotStickToTarget()
	{
		BM_Health_System target = Target(0, 0, 5);
		BM_ProjectileSystem arrow = Projectile(20);
		arrow.StickToHitObject = true;
		arrow.DestroyDelayAfterHit = 1;
		GameObject shot = arrow.gameObject;
		// The first run sticks to the target. The second is destroyed on the target hit and deals
		// its full 10. The third still sticks to a wall. With DestroyOnHit off, only the component
		// goes and the object remains.
		Host.Run(1);
		Assert.Equal(target.transform, arrow.transform.parent);
		Assert.False(arrow.collider.enabled);
		Assert.True(arrow.rigidbody == null);
		Host.Run(0.5f);
		Assert.True(shot == null);

		Host.Reset();
		target = Target(0, 0, 5);
		arrow = Projectile(20);
		arrow.StickToHitObject = true;
		arrow.DoNotStickToTarget = true;
		shot = arrow.gameObject;
		Host.Run(0.3f);
		Assert.True(shot == null);
		Assert.Equal(90, target.CurrentHealth);

		Host.Reset();
		GameObject wall = Wall();
		arrow = Projectile(20);
		arrow.StickToHitObject = true;
		arrow.DoNotStickToTarget = true;
		arrow.DestroyDelayAfterHit = 1;
		shot = arrow.gameObject;
		Host.Run(1);
		Assert.Equal(wall.transform, arrow.transform.parent);
		Host.Run(1);
		Assert.True(shot == null);

		Host.Reset();
		Wall();
		arrow = Projectile(20);
		arrow.DestroyOnHit = false;
		shot = arrow.gameObject;
		Host.Run(1);
		Assert.True(arrow == null);
		Assert.True(shot != null);
	}

	[Fact]
	public void AWallHitSpawnsSparksWhereTheForwardRayMeetsIt()
	{
		Wall();
		BM_ProjectileSystem projectile = Projectile(20);
		projectile.SpawnSparks = true;
		projectile.Sparks = Prefab("Sparks");
		projectile.SpawnBlood = true;
		projectile.BloodSplat = Prefab("Blood");
		Host.Run(1);
		Vector3 sparks = GameObject.Find("Sparks(Clone)").transform.position;
		// Sparks sit 0.1 from the wall's front face at z 9.95, and a wall hit spawns no blood even
		// with SpawnBlood set.
		Assert.Equal(0.1f, Vector3.Distance(sparks, new Vector3(0, 0, 9.95f)), 3);
		Assert.Equal(0, Count("Blood(Clone)"));
	}
}
