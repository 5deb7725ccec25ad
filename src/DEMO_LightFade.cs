using System;
using UnityEngine;

[System.Serializable]
public class DEMO_LightFade : MonoBehaviour
{
	private Transform P;
	private float D;
	private Light L;
	public virtual void  Start ()
	{
		// Throws if no WeaponHolder exists at start.
		P = GameObject.Find ("WeaponHolder").transform;
		L = (Light)GetComponent (typeof(Light));
	}
	public virtual void  Update ()
	{
		if (P == null)
			P = GameObject.Find ("WeaponHolder").transform;
		if (P != null) {
			//gets the distance between the lightsource and the player
			D = Vector3.Distance (P.position, transform.position);
			// At a distance of exactly 50 neither branch runs, so the light keeps its last state.
			if (D > 50)
				L.enabled = false;
			if (D < 50)
				L.enabled = true;
		}
	}
}
