using System;
using UnityEngine;

[System.Serializable]
public class DEMO_RCWolfBot_Gallery_Button : MonoBehaviour
{
	private bool PlayerInTrigger;
	public GameObject Weapon;
	private GameObject Player;
	public virtual void  OnTriggerStay ( Collider P  ){
		// Set on every stay and cleared on exit, so the Use press only counts while a collider is
		// inside.
		PlayerInTrigger = true;
		Player = P.gameObject;
	}
	public virtual void  OnTriggerExit ( Collider P  ){
		PlayerInTrigger = false;
		Player = null;
	}
	public virtual void  Update ()
	{
		// A player destroyed inside the trigger sends no exit, so the flag alone is not enough.
		if (Input.GetButtonDown ("Use") && PlayerInTrigger && Player != null) {
			//spawn the weapon above the player and remove the player
			Instantiate (Weapon, new Vector3 (Player.transform.position.x, Player.transform.position.y + 3, Player.transform.position.z), Player.transform.rotation);
			Destroy (Player);
		}
	}
}
