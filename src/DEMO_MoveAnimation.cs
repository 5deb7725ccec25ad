/*
 * Plays Run when the controller's squared speed exceeds 0.2 (speed about 0.45), otherwise Idle,
 * starting a clip only when none is playing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_MoveAnimation : MonoBehaviour
{
	private CharacterController Con;
	public Animation A;
	public virtual void  Start ()
	{
		Con = (CharacterController)GetComponent (typeof(CharacterController));
	}
	public virtual void  Update ()
	{
		if (Con.velocity.sqrMagnitude > 0.2f) {
			if (!A.isPlaying)
				A.Play ("Run");
		} else if (!A.isPlaying)
			A.Play ("Idle");
	}
}
