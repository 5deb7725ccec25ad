/*
 * Swaps the player's weapon and, on request, the whole player rig, driven only by button presses
 * read in Update. Start caches the PlayerSpawn transform, which the rig swap needs, so Start must
 * run before any set switch. The slot number WN moves up or down on input, and TempWN records the
 * slot before the press. Whenever the two differ, the active mode's branch wraps WN into its
 * range, clears this transform's children, spawns the matching prefab as a child and lights the
 * one matching indicator. ThisIsFPS uses eight slots and ThisIsTPS uses six.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DEMO_WeaponChangingScript : MonoBehaviour
{
	/// <summary>
	/// Selects third-person mode: the set switch spawns PFPS, and weapon steps use WTPS1–WTPS6 with
	/// TPSIndicator1–TPSIndicator6, wrapping within 1–6.
	/// </summary>
	public bool ThisIsTPS;

	/// <summary>
	/// Selects first-person mode: the set switch spawns PTPS, and weapon steps use WFPS1–WFPS8 with
	/// FPSIndicator1–FPSIndicator8, wrapping within 1–8.
	/// </summary>
	public bool ThisIsFPS;

	/// <summary>
	/// Rig prefab spawned at PlayerSpawn when a ThisIsTPS instance switches sets; PTPS plays the
	/// same role for a ThisIsFPS instance.
	/// </summary>
	public GameObject PFPS;

	public GameObject PTPS;

	[Space(5)]
	public GameObject WFPS1;

	public GameObject WFPS2;

	public GameObject WFPS3;

	public GameObject WFPS4;

	public GameObject WFPS5;

	public GameObject WFPS6;

	public GameObject WFPS7;

	public GameObject WFPS8;

	[Space(5)]
	public GameObject WTPS1;

	public GameObject WTPS2;

	public GameObject WTPS3;

	public GameObject WTPS4;

	public GameObject WTPS5;

	public GameObject WTPS6;

	[Space(5)]
	public GameObject TPSIndicator1;

	public GameObject TPSIndicator2;

	public GameObject TPSIndicator3;

	public GameObject TPSIndicator4;

	public GameObject TPSIndicator5;

	public GameObject TPSIndicator6;

	[Space(5)]
	public GameObject FPSIndicator1;

	public GameObject FPSIndicator2;

	public GameObject FPSIndicator3;

	public GameObject FPSIndicator4;

	public GameObject FPSIndicator5;

	public GameObject FPSIndicator6;

	public GameObject FPSIndicator7;

	public GameObject FPSIndicator8;

	/// <summary>
	/// Position and rotation given to a rig spawned by the set switch; set once in Start.
	/// </summary>
	private Transform SpawnPoint;

	/// <summary>
	/// Current 1-based slot, which the constructor starts at 1. After a press it can sit outside
	/// the range until a mode branch wraps it.
	/// </summary>
	private int WN;

	/// <summary>
	/// Weapon clone spawned by the latest change, parented under this transform.
	/// </summary>
	private GameObject Wep;

	/// <summary>
	/// Slot before the latest press. Its default 0 differs from WN's starting 1, so the first
	/// Update spawns weapon 1 and lights indicator 1 with no input.
	/// </summary>
	private int TempWN;

	public DEMO_WeaponChangingScript()
	{
		WN = 1;
	}

	public virtual void Start()
	{
		// GameObject.Find returns null when no active object named PlayerSpawn exists, so one must
		// be in the scene when this component starts.
		SpawnPoint = GameObject.Find("PlayerSpawn").transform;
	}

	public virtual void Update()
	{
		// Destroying the root removes this component as well. The new rig's own component starts
		// again at WN 1, so the chosen slot is not carried across.
		if (Input.GetButtonDown("ChangeWeaponSets") && ThisIsTPS)
		{
			UnityEngine.Object.Instantiate(PFPS, SpawnPoint.position, SpawnPoint.rotation);
			// Unity defers Destroy until the end of the frame, so the rest of this Update still
			// runs on the old rig.
			UnityEngine.Object.Destroy(transform.root.gameObject);
		}
		if (Input.GetButtonDown("ChangeWeaponSets") && ThisIsFPS)
		{
			UnityEngine.Object.Instantiate(PTPS, SpawnPoint.position, SpawnPoint.rotation);
			UnityEngine.Object.Destroy(transform.root.gameObject);
		}
		if (Input.GetButtonDown("ChangeWeaponUp"))
		{
			// Recording the old value makes TempWN differ from WN, which triggers a respawn below.
			// Pressing up and down in one frame from slot 3 ends with TempWN 4 and WN 3, so weapon
			// 3 is respawned.
			TempWN = WN;
			WN++;
		}
		if (Input.GetButtonDown("ChangeWeaponDown"))
		{
			TempWN = WN;
			WN--;
		}
		// Wrapping happens here, per mode, and not at the press, because the same WN counter
		// serves both the six-slot and the eight-slot mode.
		if (ThisIsFPS && TempWN != WN)
		{
			// From slot 8, up gives 9, which wraps to 1; from slot 1, down gives 0, which wraps to
			// 8.
			if (WN > 8)
			{
				WN = 1;
			}
			if (WN <= 0)
			{
				WN = 8;
			}
			// Set after wrapping, so the next frame sees no change and spawns nothing again.
			TempWN = WN;
			if (WN == 1)
			{
				// Every current child of this transform, normally the previous weapon, is queued
				// for destruction. The removal takes effect at the end of the frame, and the new
				// clone is parented only after this loop ends, so it is never in this enumeration.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				// Spawned at this transform's pose and then parented, so the weapon follows the
				// holder from the first frame.
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS1, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				// Instantiate names the clone after the prefab with a (Clone) suffix; copying the
				// prefab name drops it.
				Wep.name = WFPS1.name;
				// All eight are set each time, so only the indicator for the chosen slot stays on,
				// whatever was lit before.
				FPSIndicator1.SetActive(true);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			// Slots 2 to 8 repeat the slot 1 steps, differing only in which prefab is spawned and
			// which indicator is left on.
			if (WN == 2)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS2, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS2.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(true);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			if (WN == 3)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS3, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS3.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(true);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			if (WN == 4)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS4, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS4.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(true);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			if (WN == 5)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS5, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS5.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(true);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			if (WN == 6)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS6, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS6.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(true);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(false);
			}
			if (WN == 7)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS7, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS7.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(true);
				FPSIndicator8.SetActive(false);
			}
			// Slot 8 is also where a down press from slot 1 lands after wrapping.
			if (WN == 8)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WFPS8, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WFPS8.name;
				FPSIndicator1.SetActive(false);
				FPSIndicator2.SetActive(false);
				FPSIndicator3.SetActive(false);
				FPSIndicator4.SetActive(false);
				FPSIndicator5.SetActive(false);
				FPSIndicator6.SetActive(false);
				FPSIndicator7.SetActive(false);
				FPSIndicator8.SetActive(true);
			}
		}
		// If both mode flags are set, the first-person branch above has already made TempWN equal
		// WN, so this branch is skipped in that frame.
		if (ThisIsTPS && TempWN != WN)
		{
			// Six slots here: 7 wraps to 1 and 0 wraps to 6, so up from slot 6 gives slot 1.
			if (WN > 6)
			{
				WN = 1;
			}
			if (WN <= 0)
			{
				WN = 6;
			}
			TempWN = WN;
			if (WN == 1)
			{
				// Clears the previous third-person weapon with the same deferred destruction as
				// the first-person branch, before the new one is parented.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS1, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS1.name;
				TPSIndicator1.SetActive(true);
				TPSIndicator2.SetActive(false);
				TPSIndicator3.SetActive(false);
				TPSIndicator4.SetActive(false);
				TPSIndicator5.SetActive(false);
				TPSIndicator6.SetActive(false);
			}
			if (WN == 2)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS2, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS2.name;
				TPSIndicator1.SetActive(false);
				TPSIndicator2.SetActive(true);
				TPSIndicator3.SetActive(false);
				TPSIndicator4.SetActive(false);
				TPSIndicator5.SetActive(false);
				TPSIndicator6.SetActive(false);
			}
			if (WN == 3)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS3, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS3.name;
				TPSIndicator1.SetActive(false);
				TPSIndicator2.SetActive(false);
				TPSIndicator3.SetActive(true);
				TPSIndicator4.SetActive(false);
				TPSIndicator5.SetActive(false);
				TPSIndicator6.SetActive(false);
			}
			if (WN == 4)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS4, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS4.name;
				TPSIndicator1.SetActive(false);
				TPSIndicator2.SetActive(false);
				TPSIndicator3.SetActive(false);
				TPSIndicator4.SetActive(true);
				TPSIndicator5.SetActive(false);
				TPSIndicator6.SetActive(false);
			}
			if (WN == 5)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS5, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS5.name;
				TPSIndicator1.SetActive(false);
				TPSIndicator2.SetActive(false);
				TPSIndicator3.SetActive(false);
				TPSIndicator4.SetActive(false);
				TPSIndicator5.SetActive(true);
				TPSIndicator6.SetActive(false);
			}
			// Slot 6 is also where a down press from slot 1 lands after wrapping.
			if (WN == 6)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					Transform child = (Transform)current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityRuntimeServices.Update(enumerator, child);
				}
				Wep = (GameObject)UnityEngine.Object.Instantiate(WTPS6, this.transform.position, this.transform.rotation);
				Wep.transform.parent = this.transform;
				Wep.name = WTPS6.name;
				TPSIndicator1.SetActive(false);
				TPSIndicator2.SetActive(false);
				TPSIndicator3.SetActive(false);
				TPSIndicator4.SetActive(false);
				TPSIndicator5.SetActive(false);
				TPSIndicator6.SetActive(true);
			}
		}
	}

	public virtual void Main()
	{
	}
}
