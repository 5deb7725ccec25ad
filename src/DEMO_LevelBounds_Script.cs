/*
 * Destroys the game object of any collider that stays inside this trigger.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_LevelBounds_Script : MonoBehaviour
{
	public virtual void  OnTriggerStay ( Collider PoorBastard  ){
		Destroy (PoorBastard.gameObject);
	}
}
