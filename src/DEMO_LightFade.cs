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
		// Without a WeaponHolder at start, Update keeps looking for one.
		GameObject Holder = GameObject.Find ("WeaponHolder");
		if (Holder != null)
			P = Holder.transform;
		L = (Light)GetComponent (typeof(Light));
	}
	public virtual void  Update ()
	{
		if (P == null) {
			GameObject Holder = GameObject.Find ("WeaponHolder");
			if (Holder != null)
				P = Holder.transform;
		}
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
