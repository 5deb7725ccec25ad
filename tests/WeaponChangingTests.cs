/*
 * Checks DEMO_WeaponChangingScript stepping through its weapons and swapping whole rigs. Rig fills
 * the script's numbered weapon and indicator fields by reflection. Holds asserts which weapon sits
 * under the holder and which indicator is lit. Press feeds one button and then runs one frame so
 * the script sees it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponChangingTests : SceneTest
{
	// A rig as a level holds one: a root, its weapon holder with the script, weapon prefabs W1 to
	// Wn and indicators I1 to In under the root.
	static DEMO_WeaponChangingScript Rig(bool fps, out GameObject[] indicators)
	{
		Make("PlayerSpawn", 5, 0, 0);
		GameObject root = Make("Player");
		GameObject holder = Make("WeaponHolder");
		holder.transform.parent = root.transform;
		DEMO_WeaponChangingScript rig = holder.AddComponent<DEMO_WeaponChangingScript>();
		rig.ThisIsFPS = fps;
		rig.ThisIsTPS = !fps;
		string kind = fps ? "FPS" : "TPS";
		// Slot 0 stays empty so that indices match the field numbers: 8 weapons for FPS, 6 for
		// TPS.
		indicators = new GameObject[fps ? 9 : 7];
		for (int i = 1; i < indicators.Length; i++)
		{
			typeof(DEMO_WeaponChangingScript).GetField("W" + kind + i).SetValue(rig, Prefab("W" + i));
			indicators[i] = Make("I" + i);
			indicators[i].transform.parent = root.transform;
			typeof(DEMO_WeaponChangingScript).GetField(kind + "Indicator" + i).SetValue(rig, indicators[i]);
		}
		return rig;
	}

	// Checks that weapon n alone is under the holder and indicator n alone is lit; returns the weapon.
	static GameObject Holds(DEMO_WeaponChangingScript rig, GameObject[] indicators, int n)
	{
		// Exactly one child must sit under the holder, so a swap must also remove the old weapon.
		Transform weapon = Assert.Single(rig.transform.Cast<Transform>());
		Assert.Equal("W" + n, weapon.name);
		Near(rig.transform.position, weapon.position);
		Assert.Equal(new[] { n }, Enumerable.Range(1, indicators.Length - 1).Where(i => indicators[i].activeSelf));
		return weapon.gameObject;
	}

	static void Press(string button)
	{
		Host.Press(button);
		Host.RunFrame();
	}

	[Theory]
	[InlineData(true, 8)]
	[InlineData(false, 6)]
	public void UpAndDownStepThroughTheWeaponsAndWrap(bool fps, int count)
	{
		DEMO_WeaponChangingScript rig = Rig(fps, out GameObject[] indicators);
		Host.RunFrame();
		Holds(rig, indicators, 1);
		// Down from weapon 1 wraps to the last, and up from the last wraps back to 1; an idle
		// frame must keep the same instance rather than respawn it.
		Press("ChangeWeaponDown");
		Holds(rig, indicators, count);
		Press("ChangeWeaponUp");
		GameObject first = Holds(rig, indicators, 1);
		Host.RunFrame();
		Assert.True(first == Holds(rig, indicators, 1));
		for (int n = 2; n <= count; n++)
		{
			Press("ChangeWeaponUp");
			Holds(rig, indicators, n);
		}
		Press("ChangeWeaponUp");
		first = Holds(rig, indicators, 1);
		Host.RunFrame();
		Assert.True(first == Holds(rig, indicators, 1));
	}

	[Theory]
	[InlineData(true, "PTPS")]
	[InlineData(false, "PFPS")]
	public void ChangeWeaponSetsSwapsTheRigAtPlayerSpawn(bool fps, string other)
	{
		DEMO_WeaponChangingScript rig = Rig(fps, out _);
		typeof(DEMO_WeaponChangingScript).GetField(other).SetValue(rig, Prefab(other));
		GameObject root = rig.transform.root.gameObject;
		Host.RunFrame();
		Press("ChangeWeaponSets");
		// Swapping destroys the current root and spawns the other rig's prefab at PlayerSpawn (5,
		// 0, 0).
		Assert.True(root == null);
		Near(new Vector3(5, 0, 0), GameObject.Find(other + "(Clone)").transform.position);
	}
}
