/*
 * Death sends Reset to the object named Game Manager and does not require a receiver.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_RC_Wolfbot_Death_Script : MonoBehaviour
{
	public virtual void  Death ()
	{
		GameObject.Find ("Game Manager").SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
	}
}
