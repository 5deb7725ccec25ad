using System;
using UnityEngine;

[System.Serializable]
public class DEMO_RestartButton : MonoBehaviour
{
	public GameObject Clutter;
	public virtual void  OnTriggerEnter ( Collider hit  ){
		//if the player hits the thing
		if (hit.transform.tag == "Player") {
			// Looks up the clutter by name, so the clone below must be renamed to Clutter or the
			// next reset finds nothing.
			GameObject P = GameObject.Find ("Clutter");
			//what is the clutter's transformation
			Vector3 position = P.transform.position;
			Quaternion rotation = P.transform.rotation;
			//destroy the current clutter
			Destroy (P);
			//set the clutter back to where it was
			GameObject clone = (GameObject)Instantiate (Clutter, position, rotation);
			clone.name = "Clutter";
		}
	}
}
