/*
 * Dims the attached light by one intensity unit per second of frame time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Change_SizeLight_Script : MonoBehaviour
{
	public virtual void  Update ()
	{
		light.intensity = light.intensity - Time.deltaTime;
	}
}
