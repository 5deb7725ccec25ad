/*
 * Checks the weapon chain end to end and a weapon's firing rate. The chain test runs at most 100
 * frames until the example target's health first changes and expects it at 75. Three more seconds
 * must then kill the target, with three hurt sounds, one death sound and the object destroyed.
 */
using UnityEngine;
using Xunit;

public class WeaponChainTest : SceneTest
{
	[Fact]
	public void TheExampleWeaponHitsTheTargetUntilItDies()
	{
		BM_Health_System health = ExampleLevel.Build();
		GameObject target = health.gameObject;
		float before = health.CurrentHealth;
		for (int frame = 0; frame < 100 && health.CurrentHealth == before; frame++)
		{
			Host.RunFrame();
		}
		Assert.Equal(75, health.CurrentHealth);
		Host.Run(3);
		Assert.True(health.CurrentHealth <= 0);
		Assert.Equal(1, Lines("sound: Death1"));
		Assert.Equal(3, Lines("sound: Hurt1"));
		Assert.True(target == null);
	}
}

public class WeaponTests : SceneTest
{
	[Fact]
	public void TheWeaponFiresOneShotAnIntervalFromItsFirePoint()
	{
		GameObject gun = Make("Gun", 0, 1, 0);
		GameObject muzzle = Make("Muzzle", 0, 1.5f, 1);
		muzzle.transform.parent = gun.transform;
		BM_Weapon_System weapon = gun.AddComponent<BM_Weapon_System>();
		weapon.PrimaryAttack = Prefab("Shot");
		weapon.FirePoint = muzzle.transform;
		weapon.PrimaryInterval = 0.5f;
		gun.AddComponent<DEMO_AutoFire_script>().Weapon_System = weapon;
		Host.RunFrame();
		Assert.Equal(1, Count("Shot(Clone)"));
		Near(new Vector3(0, 1.5f, 1), GameObject.Find("Shot(Clone)").transform.position);
		// Shots leave near 0, 0.5, 1.0 and 1.5 seconds, so 4 exist by 1.98.
		Host.Run(1.98f);
		Assert.Equal(4, Count("Shot(Clone)"));
	}
}
