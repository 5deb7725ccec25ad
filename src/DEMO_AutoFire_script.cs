/*
 * Starts a Fire_Primary coroutine every frame, with no input or timing check here.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_AutoFire_script : MonoBehaviour
{
	public BM_Weapon_System Weapon_System;
	public virtual void  Update ()
	{
		StartCoroutine (Weapon_System.Fire_Primary());
	}
}
