/*
 * Each frame while Active, eases Main_Cam toward a point High above and Away behind Follow, aims
 * it at Follow and limits its pitch. DebugUp instead targets 4 units higher and only 0.3 behind,
 * and forces a straight-down pitch. Inspect is checked separately, after that block: it eases the
 * camera toward a point 2.3 ahead of and 0.4 left of Follow and aims it again, so with both flags
 * set Inspect has the last say.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Camera_Follow : MonoBehaviour
{
	public Transform Follow;
	public float Smoothing;
	private Vector3 TargetPos;
	public float High;
	public float Away;
	public Transform Main_Cam;
	public LayerMask CollisionMask;
	public float CamDistance;
	public bool Active = true;
	public bool Inspect;
	public bool DebugUp;
	public virtual void  Update ()
	{
		if (Active) {
			if (!DebugUp)
				TargetPos = Follow.position + Follow.up * High - Follow.forward * Away;
			if (DebugUp)
				TargetPos = Follow.position + (Follow.up * (High + 4) - Follow.forward * 0.3f);
			// Lerp closes a Time.deltaTime * Smoothing share of the remaining gap each frame. For
			// example, Smoothing 5 at 60 fps closes about 8% per frame.
			Main_Cam.transform.position = Vector3.Lerp (Main_Cam.transform.position, TargetPos, Time.deltaTime * Smoothing);
			Main_Cam.transform.LookAt (Follow);
			Vector3 p = Main_Cam.transform.rotation.eulerAngles;
			// The DebugUp view looks straight down; otherwise LookAt's pitch stays, clamped below.
			if (DebugUp)
				p.x = 90;
			Main_Cam.transform.rotation = Quaternion.Euler (p);
			//main camera is not allowed to enter the ground 
			if (!DebugUp) {
				if (Main_Cam.transform.rotation.eulerAngles.x > 20) {
					Quaternion upper = Main_Cam.transform.rotation;
					Vector3 upperAngles = upper.eulerAngles;
					upperAngles.x = 20;
					upper.eulerAngles = upperAngles;
					Main_Cam.transform.rotation = upper;
				}
				if (Main_Cam.transform.rotation.eulerAngles.x < -5) {
					Quaternion lower = Main_Cam.transform.rotation;
					Vector3 lowerAngles = lower.eulerAngles;
					lowerAngles.x = -5;
					lower.eulerAngles = lowerAngles;
					Main_Cam.transform.rotation = lower;
				}
			}
		}
		if (Inspect) {
			TargetPos = Follow.position - Follow.right * 0.4f + Follow.forward * 2.3f;
			Main_Cam.transform.position = Vector3.Lerp (Main_Cam.transform.position, TargetPos, Time.deltaTime * Smoothing);
			Main_Cam.transform.LookAt (Follow);
		}
	}
}
