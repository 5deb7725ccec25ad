using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Starting_Menu : MonoBehaviour
{
	public GameObject ThePlayerFPS;
	public Transform PlayerSpawner;
	public virtual void  Update ()
	{
		//if you press the button
		if (Input.GetButtonDown ("ChangeWeaponSets")) {
			//activate the guy
			GameObject clone = (GameObject)Instantiate (ThePlayerFPS, PlayerSpawner.position, PlayerSpawner.rotation);
			// Drops the "(Clone)" suffix so name lookups still find the player.
			clone.name = ThePlayerFPS.name;
			//destroy whatever is holding this script like the object holder or menu
			Destroy (gameObject);
		}
	}
}
