/*
 * Rotates the object 3 degrees about its local z axis every physics step.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_RandomlyRotate : MonoBehaviour
{
	public virtual void  FixedUpdate ()
	{
		transform.Rotate (new Vector3 (0, 0, 3));
	}
}
