/*
 * Each frame, grows the object by factor per second on every axis until its scale's squared length
 * reaches MaxS's, then destroys it. Start can first give it a random rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Change_Size_Script : MonoBehaviour
{
	public Vector3 MaxS;
	public float factor;
	private bool Otherway;
	public bool RandomRotation;
	public virtual void  Start ()
	{
		if (RandomRotation)
			transform.rotation = UnityEngine.Random.rotation;
	}
	public virtual void  Update ()
	{
		if (!(transform.localScale.sqrMagnitude < MaxS.sqrMagnitude) && !Otherway)
			Otherway = true;
		//if the vectors magnitude is smaller than the max size
		if (!Otherway)
			transform.localScale = transform.localScale + new Vector3 (factor, factor, factor) * Time.deltaTime;
		if (Otherway)
			Destroy (gameObject);
	}
}
