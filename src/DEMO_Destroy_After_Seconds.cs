/*
 * Destroys its game object Delay seconds after Start by invoking Destroy by name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Destroy_After_Seconds : MonoBehaviour
{
	public float Delay;
	public virtual void  Start ()
	{
		Invoke ("Destroy", Delay);
	}
	public virtual void  Destroy ()
	{
		Destroy (gameObject);
	}
}
