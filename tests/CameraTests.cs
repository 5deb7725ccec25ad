/*
 * Runs the two camera scripts frame by frame through the scene host and checks where the camera
 * ends up and where it points. Follow builds a Camera_Follow rig whose camera starts 20 units
 * behind a player at the origin. Each test changes one field between frames and compares positions
 * and Euler angles within a tolerance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
	// A follow camera on a player at the origin facing +z, 2 up and 5 back.
	static Camera_Follow Follow(float smoothing)
	{
		Camera_Follow follow = Make("Rig").AddComponent<Camera_Follow>();
		follow.Follow = Make("Player").transform;
		follow.Main_Cam = Make("Camera", 0, 0, -20).transform;
		follow.High = 2;
		follow.Away = 5;
		follow.Smoothing = smoothing;
		return follow;
	}

	[Fact]
	public void TheCameraEasesBehindAndAboveAndLooksAtThePlayerPitchedAtMost20()
	{
		Camera_Follow follow = Follow(5);
		Host.RunFrame();
		// One frame moves the camera a tenth of the way from its start to its resting spot (0, 2,
		// -5).
		Near(Vector3.Lerp(new Vector3(0, 0, -20), new Vector3(0, 2, -5), 0.1f), follow.Main_Cam.position);
		Host.Run(2);
		Near(new Vector3(0, 2, -5), follow.Main_Cam.position);
		// From (0, 2, -5) the player lies atan(2 / 5), about 21.8 degrees, below the camera, so a
		// pitch of exactly 20 shows the clamp.
		Near(new Vector3(20, 0, 0), follow.Main_Cam.rotation.eulerAngles, 0.01f);
		follow.High = 1;
		Host.Run(2);
		// atan(1 / 5) in degrees, under the clamp.
		Near(new Vector3(11.31f, 0, 0), follow.Main_Cam.rotation.eulerAngles, 0.01f);
	}

	[Fact]
	public void DebugUpLooksDownInspectComesInFrontAndInactiveStays()
	{
		Camera_Follow follow = Follow(50);
		follow.DebugUp = true;
		Host.RunFrame();
		Near(new Vector3(0, 6, -0.3f), follow.Main_Cam.position);
		Near(-Vector3.up, follow.Main_Cam.forward);
		// Active is off before Inspect is turned on, so the inspect view must still move the
		// camera on an inactive rig.
		follow.Active = false;
		follow.Inspect = true;
		Host.RunFrame();
		Near(new Vector3(-0.4f, 0, 2.3f), follow.Main_Cam.position);
		Assert.True(follow.Main_Cam.forward.z < -0.9f);
		follow.Inspect = false;
		// With Inspect and Active both off, moving the player must leave the camera where Inspect
		// put it.
		follow.Follow.position = new Vector3(9, 9, 9);
		Host.RunFrame();
		Near(new Vector3(-0.4f, 0, 2.3f), follow.Main_Cam.position);
	}

	[Fact]
	public void TheCameraZoomsPastAnObstacleAndFadesTheSheath()
	{
		GameObject head = Make("Head");
		DEMO_Camera_Follow_Script zoom = Make("Camera", 0, 0, -10).AddComponent<DEMO_Camera_Follow_Script>();
		zoom.transform.parent = Make("Rig", 0, 0, 0).transform;
		zoom.ZoomTarget = zoom.LookAt = head.transform;
		zoom.Layers = 1 << 10;
		zoom.Distance = 20;
		zoom.PlayerMat = Make("Body");
		Renderer body = zoom.PlayerMat.AddComponent<Renderer>();
		body.sharedMaterials = new[] { "Jeremy_Sheeth", "Jeremy_Sheeth_1", "Jeremy_Sheeth_2", "Skin" }.Select(n => new Material { name = n }).ToArray();
		GameObject wall = Make("Wall", 0, 0, -5);
		wall.layer = 10;
		Box(wall).size = new Vector3(4, 4, 1);
		Host.RunFrame();
		// The wall spans z = -5.5 to -4.5, and the camera ends 1 unit past its near face, on the
		// head's side. The three sheath materials fade to 0.2 while Skin keeps full alpha.
		Near(new Vector3(0, 0, -3.5f), zoom.transform.position);
		Assert.Equal(new[] { 0.2f, 0.2f, 0.2f, 1 }, body.materials.Select(m => m.color.a));
		Near(Vector3.forward, zoom.transform.forward);
		wall.SetActive(false);
		Host.RunFrame();
		Near(new Vector3(0, 0, -10), zoom.transform.position);
		Assert.Equal(new[] { 1f, 1, 1, 1 }, body.materials.Select(m => m.color.a));
	}
}
