/*
 * Exercises the level-flow scripts: the starting menu, the game manager, the gallery and restart
 * buttons, and the level bounds. PlayerIn gives the script's object a trigger box 2 wide and
 * places a player box 1 wide at the same x and z, so the player starts inside. Tests then press
 * named inputs through the host or move the player out and back in. Host.RegisterLevel supplies a
 * callback that builds each level. A reload shows up as the old objects destroyed and fresh copies
 * found by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	// A player box 1 wide standing in a trigger 2 wide, both at the given point.
	static GameObject PlayerIn(Component trigger, string tag = "Player")
	{
		Box(trigger.gameObject, 2, true);
		GameObject player = Make("Player", trigger.transform.position.x, 0, trigger.transform.position.z);
		player.tag = tag;
		Box(player);
		return player;
	}

	[Fact]
	public void TheStartingMenuSpawnsThePlayerAndGoes()
	{
		DEMO_Starting_Menu menu = Make("Menu").AddComponent<DEMO_Starting_Menu>();
		menu.ThePlayerFPS = Prefab("FPS Player");
		menu.PlayerSpawner = Make("Spawner", 3, 1, 0).transform;
		Host.RunFrame();
		Host.Press("ChangeWeaponSets");
		Host.RunFrame();
		Near(new Vector3(3, 1, 0), GameObject.Find("FPS Player").transform.position);
		Assert.True(menu == null);
	}

	[Fact]
	public void TheGameManagerHidesTheCursorAndRestartsTheLevel()
	{
		Host.RegisterLevel("Arena", () => Make("Game Manager").AddComponent<DEMO_Game_Manager_Script>());
		Application.LoadLevel("Arena");
		Host.RunFrame();
		GameObject manager = GameObject.Find("Game Manager");
		Host.RunFrame();
		Assert.False(Screen.showCursor);
		Assert.True(Screen.lockCursor);
		Screen.showCursor = true;
		// The cursor is hidden again on later frames, not only when the manager starts.
		Host.RunFrame();
		Assert.False(Screen.showCursor);
		Host.Press("Restart");
		Host.RunFrame();
		// Restart reloads the current level: the old manager is destroyed, a new one is built and
		// the level name stays Arena.
		Assert.True(manager == null);
		Assert.NotNull(GameObject.Find("Game Manager"));
		Assert.Equal("Arena", Application.loadedLevelName);
	}

	[Fact]
	public void TheWolfbotsDeathReloadsTheLevel()
	{
		Host.RegisterLevel("Arena", () =>
		{
			Make("Game Manager").AddComponent<DEMO_Game_Manager_Script>();
			BM_Health_System bot = Target();
			bot.gameObject.AddComponent<DEMO_RC_Wolfbot_Death_Script>();
			bot.SendMessageOnDeath = true;
			// The bot sends its death message to its own object, which carries
			// DEMO_RC_Wolfbot_Death_Script.
			bot.DeathMessageReciever1 = bot.gameObject;
		});
		Application.LoadLevel("Arena");
		Host.Run(0.04f);
		BM_Health_System first = GameObject.Find("Target").GetComponent<BM_Health_System>();
		Damage(first, 100);
		Host.RunFrame();
		Assert.True(first == null);
		// After the reload, Target is a new object at full health rather than the damaged one.
		Assert.Equal(100, GameObject.Find("Target").GetComponent<BM_Health_System>().CurrentHealth);
	}

	[Fact]
	public void TheGalleryButtonReplacesTheWeaponsWhileSomethingIsInside()
	{
		GameObject holder = Make("WeaponHolder", 0, 2, 0);
		GameObject old = Make("Weps");
		old.transform.parent = holder.transform;
		Demo_GalleryButton_Script button = Make("Button", 10, 0, 0).AddComponent<Demo_GalleryButton_Script>();
		button.Weapon = Prefab("Rifle");
		GameObject player = PlayerIn(button);
		// Use is pressed only after the player has stood inside the trigger for 0.04 seconds.
		Host.Run(0.04f);
		Host.Press("Use");
		Host.RunFrame();
		Assert.True(old == null);
		// The old Weps child is replaced by exactly one new child named Weps, which holds the
		// rifle at the holder's position (0, 2, 0).
		Transform weps = Assert.Single(holder.transform.Cast<Transform>());
		Assert.Equal("Weps", weps.name);
		Near(new Vector3(0, 2, 0), Assert.Single(weps.Cast<Transform>()).position);
		player.transform.position = new Vector3(20, 0, 0);
		Host.RunFrame();
		// At x = 20 the player is outside the trigger, which spans x = 9 to 11, so Use leaves the
		// weapons alone.
		Host.Press("Use");
		Host.RunFrame();
		Assert.True(weps != null);
		// A rig spawned later brings a new holder.
		Object.Destroy(holder);
		holder = Make("WeaponHolder", 20, 2, 0);
		player.transform.position = new Vector3(10, 0, 0);
		Host.Run(0.04f);
		Host.Press("Use");
		Host.RunFrame();
		// The new holder receives the weapons, so the button must not keep using the destroyed
		// first holder.
		Assert.Equal("Weps", Assert.Single(holder.transform.Cast<Transform>()).name);
	}

	[Fact]
	public void TheWolfbotGalleryButtonTurnsThePlayerIntoTheWeapon()
	{
		DEMO_RCWolfBot_Gallery_Button button = Make("Button", 4, 0, 0).AddComponent<DEMO_RCWolfBot_Gallery_Button>();
		button.Weapon = Prefab("Wolfbot");
		GameObject player = PlayerIn(button);
		Host.Run(0.04f);
		Host.Press("Use");
		Host.RunFrame();
		Assert.True(player == null);
		// The Wolfbot appears 3 units above the button at (4, 0, 0), and the player that pressed
		// Use is gone.
		Near(new Vector3(4, 3, 0), GameObject.Find("Wolfbot(Clone)").transform.position);
	}

	[Fact]
	public void TheRestartButtonPutsAFreshClutterInPlaceForPlayersOnly()
	{
		DEMO_RestartButton button = Make("Button", 4, 0, 0).AddComponent<DEMO_RestartButton>();
		button.Clutter = Prefab("Clutter");
		GameObject clutter = Make("Clutter", 0, 0, 9);
		GameObject visitor = PlayerIn(button, "Enemy");
		// A visitor tagged Enemy stands inside for 0.1 seconds without the clutter being replaced.
		Host.Run(0.1f);
		Assert.True(clutter != null);
		visitor.tag = "Player";
		// Each pass leaves the trigger and enters again. Every entry replaces the clutter with a
		// fresh copy at the old one's position (0, 0, 9), and this works twice in a row.
		for (int press = 0; press < 2; press++)
		{
			visitor.transform.position = new Vector3(20, 0, 0);
			Host.RunFrame();
			visitor.transform.position = new Vector3(4, 0, 0);
			Host.RunFrame();
			Assert.True(clutter == null);
			clutter = GameObject.Find("Clutter");
			Near(new Vector3(0, 0, 9), clutter.transform.position);
		}
	}

	[Fact]
	public void TheLevelBoundsDestroyWhatStaysInside()
	{
		DEMO_LevelBounds_Script bounds = Make("Bounds").AddComponent<DEMO_LevelBounds_Script>();
		GameObject player = PlayerIn(bounds);
		Host.RunFrame();
		// The player survives the first frame inside the bounds and is destroyed on the next.
		Assert.True(player != null);
		Host.RunFrame();
		Assert.True(player == null);
	}
}
