/*
 * Each frame, activates O while renderer R is visible to a camera and deactivates it otherwise.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Object_Optimalisation : MonoBehaviour
{
	public GameObject O;
	public Renderer R;
	public virtual void  Update ()
	{
		if (R.isVisible)
			O.SetActive (true);
		if (!R.isVisible)
			O.SetActive (false);
	}
}
