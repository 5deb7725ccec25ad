/*
 * Each physics step turns this object by Speed degrees per second about world Y, world X and its
 * own Y, one turn per enabled flag.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DEMO_slowly_rotate : MonoBehaviour
{
	public float Speed;

	public bool y;

	public bool x;

	public bool LocalY;

	public virtual void FixedUpdate()
	{
		if (y)
		{
			transform.Rotate(0f, Speed * Time.deltaTime, 0f, Space.World);
		}
		if (x)
		{
			transform.Rotate(Speed * Time.deltaTime, 0f, 0f, Space.World);
		}
		if (LocalY)
		{
			transform.Rotate(0f, Speed * Time.deltaTime, 0f, Space.Self);
		}
	}

	public virtual void Main()
	{
	}
}
