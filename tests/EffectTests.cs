/*
 * Runs the small demo effect scripts in the scene host and checks each result after a set stretch
 * of time. The results cover lifetime, scale, light intensity and enabling, animation choice,
 * activation by visibility, and rotation. Character and Walk build a body with three clips of 0.5
 * seconds each. Walk moves it 0.1 forward every frame, so the movement-driven scripts see motion
 * on each frame.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void DestroyAfterSecondsWaitsItsDelay()
	{
		Make("Shell").AddComponent<DEMO_Destroy_After_Seconds>().Delay = 1;
		// After exactly the delay the shell still exists; it is gone one frame later.
		Host.Run(1);
		Assert.NotNull(GameObject.Find("Shell"));
		Host.RunFrame();
		Assert.Null(GameObject.Find("Shell"));
	}

	[Fact]
	public void ChangeSizeGrowsToItsMaximumThenGoes()
	{
		DEMO_Change_Size_Script blast = Make("Blast").AddComponent<DEMO_Change_Size_Script>();
		blast.factor = 2;
		blast.MaxS = new Vector3(3, 3, 3);
		blast.RandomRotation = true;
		Host.RunFrame();
		Vector3 facing = blast.transform.forward, top = blast.transform.up;
		// RandomRotation must turn the blast away from the identity on its first frame.
		Assert.False(facing == Vector3.forward && top == Vector3.up);
		Host.Run(0.48f);
		Near(new Vector3(2, 2, 2), blast.transform.localScale);
		// The rotation is chosen once and kept while the scale grows.
		Assert.True(facing == blast.transform.forward && top == blast.transform.up);
		Host.Run(0.48f);
		Assert.True(blast != null);
		Host.Run(0.06f);
		// The blast outlives 0.96 seconds past the midpoint check and is removed within the
		// following 0.06 seconds.
		Assert.True(blast == null);
	}

	[Fact]
	public void TheLightShrinksByOneIntensityASecond()
	{
		GameObject glow = Make("Glow");
		glow.AddComponent<Light>().intensity = 3;
		glow.AddComponent<DEMO_Change_SizeLight_Script>();
		Host.Run(1);
		Assert.Equal(2, glow.light.intensity, 3);
	}

	[Fact]
	public void ALampIsLitOnlyWithin50OfTheWeaponHolder()
	{
		GameObject lamp = Make("Lamp", 0, 0, 40);
		lamp.AddComponent<Light>().enabled = false;
		lamp.AddComponent<DEMO_LightFade>();
		// The first frame runs with no WeaponHolder in the scene; the zero error lines checked
		// below show the script copes with that.
		Host.RunFrame();
		GameObject holder = Make("WeaponHolder");
		Host.RunFrame();
		Assert.True(lamp.light.enabled);
		Assert.Equal(0, Lines("error"));
		// At z = -20 the holder is 60 from the lamp at z = 40, beyond the limit of 50; at the
		// origin it was 40.
		holder.transform.position = new Vector3(0, 0, -20);
		Host.RunFrame();
		Assert.False(lamp.light.enabled);
	}

	// A character with Idle, Run and fire clips, moved by the host when walking.
	static Animation Character(out GameObject body)
	{
		body = Make("Character");
		body.AddComponent<CharacterController>();
		Animation clips = body.AddComponent<Animation>();
		foreach (string clip in new[] { "Idle", "Run", "Zweihander_Fire_Primary1" })
		{
			clips.AddClip(new AnimationClip { length = 0.5f }, clip);
		}
		return clips;
	}

	static void Walk(GameObject body, float seconds)
	{
		// The loop count follows Time.deltaTime, so Walk covers the given seconds whatever the
		// frame length.
		for (int i = 0; i < seconds / Time.deltaTime; i++)
		{
			body.transform.Translate(Vector3.forward * 0.1f);
			Host.RunFrame();
		}
	}

	[Fact]
	public void MoveAnimationRunsWhileMovingOnceTheClipEnds()
	{
		Animation clips = Character(out GameObject body);
		body.AddComponent<DEMO_MoveAnimation>().A = clips;
		Host.Run(0.04f);
		Assert.True(clips.IsPlaying("Idle"));
		// After 0.34 seconds Idle is still playing; Run takes over only once the 0.5-second Idle
		// clip has ended.
		Walk(body, 0.3f);
		Assert.True(clips.IsPlaying("Idle"));
		Walk(body, 0.3f);
		Assert.True(clips.IsPlaying("Run"));
		// Standing still for 0.6 seconds, longer than one Run clip, brings back Idle.
		Host.Run(0.6f);
		Assert.True(clips.IsPlaying("Idle"));
	}

	[Fact]
	public void MoveAnimationScriptHoldsBackWhileAFireClipPlays()
	{
		Animation clips = Character(out GameObject body);
		DEMO_MoveAnimation_Script mover = body.AddComponent<DEMO_MoveAnimation_Script>();
		mover.A = clips;
		mover.Con = body.GetComponent<CharacterController>();
		Host.Run(0.04f);
		Assert.True(clips.IsPlaying("Idle"));
		Walk(body, 0.04f);
		// This variant switches to Run after a single 0.04-second walk, without waiting for Idle
		// to end.
		Assert.True(clips.IsPlaying("Run"));
		clips.Play("Zweihander_Fire_Primary1");
		Walk(body, 0.4f);
		// While the fire clip plays, walking does not replace it; once its 0.5 seconds are over,
		// standing still brings back Idle.
		Assert.True(clips.IsPlaying("Zweihander_Fire_Primary1"));
		Host.Run(0.2f);
		Assert.True(clips.IsPlaying("Idle"));
	}

	[Fact]
	public void TheOptimisedObjectIsActiveExactlyWhileItsRendererIsVisible()
	{
		DEMO_Object_Optimalisation optimiser = Make("Optimiser").AddComponent<DEMO_Object_Optimalisation>();
		optimiser.O = Make("Detail");
		optimiser.R = Make("Hull").AddComponent<Renderer>();
		Host.RunFrame();
		// A new Renderer starts invisible here, so the detail object is switched off on the first
		// frame.
		Assert.False(optimiser.O.activeSelf);
		optimiser.R.isVisible = true;
		Host.RunFrame();
		Assert.True(optimiser.O.activeSelf);
	}

	[Fact]
	public void RotatorsTurnAtTheirRatesAboutTheirAxes()
	{
		GameObject fan = Make("Fan");
		fan.AddComponent<DEMO_RandomlyRotate>();
		DEMO_slowly_rotate aroundY = Make("Y").AddComponent<DEMO_slowly_rotate>();
		aroundY.y = true;
		DEMO_slowly_rotate aroundX = Make("X").AddComponent<DEMO_slowly_rotate>();
		aroundX.x = true;
		DEMO_slowly_rotate aroundLocalY = Make("LocalY").AddComponent<DEMO_slowly_rotate>();
		aroundLocalY.LocalY = true;
		aroundLocalY.transform.rotation = Quaternion.Euler(0, 0, 90);
		aroundY.Speed = aroundX.Speed = aroundLocalY.Speed = 90;
		Host.Run(0.2f);
		// The fan turns 30 degrees about z in 0.2 seconds, which is 150 degrees a second.
		Near(new Vector3(0, 0, 30), fan.transform.rotation.eulerAngles, 0.01f);
		Host.Run(0.8f);
		// After one second at 90 degrees a second, the yaw takes forward from +z to +x and the
		// turn about x takes it to -y.
		Near(Vector3.right, aroundY.transform.forward);
		Near(-Vector3.up, aroundX.transform.forward);
		// A roll of 90 degrees about z points local Y along world -x, and a quarter turn about
		// that axis brings forward up to +y.
		Near(Vector3.up, aroundLocalY.transform.forward);
	}
}
