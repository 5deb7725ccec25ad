/*
 * Hides and locks the cursor every frame and reloads the current scene on Restart, or when Reset
 * is sent as a message.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Game_Manager_Script : MonoBehaviour
{
	public GameObject Player;
	private GameObject RButton;
	public virtual void  Update ()
	{
		Screen.showCursor = false;
		Screen.lockCursor = true;
		if (Input.GetButtonDown ("Restart"))
			Reset ();
	}
	public virtual void  Reset ()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}
}
