/*
 * Plays Idle below speed 0.1 and Run at or above it, unless one of the three Zweihander fire clips
 * is playing, so attacks are not cut off.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_MoveAnimation_Script : MonoBehaviour
{
	public CharacterController Con;
	public Animation A;
	public virtual void  Update ()
	{
		if (Con.velocity.magnitude < .1f && !A.IsPlaying ("Zweihander_Fire_Secondary1") && !A.IsPlaying ("Zweihander_Fire_Primary1") && !A.IsPlaying ("Zweihander_Fire_Primary2"))
			A.Play ("Idle");
		if (Con.velocity.magnitude >= .1f && !A.IsPlaying ("Zweihander_Fire_Secondary1") && !A.IsPlaying ("Zweihander_Fire_Primary1") && !A.IsPlaying ("Zweihander_Fire_Primary2"))
			A.Play ("Run");
	}
}
