using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Stand that hands its Weapon prefab to the player's WeaponHolder when Use is pressed inside its
/// trigger.
/// </summary>
[Serializable]
public class Demo_GalleryButton_Script : MonoBehaviour
{
	public GameObject WeaponHolder;

	private bool PlayerInTrigger;

	public GameObject Weapon;

	public virtual void Start()
	{
		FindWeaponHolder();
	}

	/// <summary>
	/// Any collider in the trigger counts, not only the player's.
	/// </summary>
	public virtual void OnTriggerStay(Collider Player)
	{
		PlayerInTrigger = true;
	}

	public virtual void OnTriggerExit(Collider Player)
	{
		// Leaving the trigger clears the flag, even if another collider is still inside.
		PlayerInTrigger = false;
	}

	public virtual void Update()
	{
		if (Input.GetButtonDown("Use") && PlayerInTrigger)
		{
			if (WeaponHolder == null)
			{
				FindWeaponHolder();
			}
			// Removes the previously given weapon by name. Only the first "Weps" found is
			// destroyed, so the new container must take the same name.
			UnityEngine.Object.Destroy(GameObject.Find("Weps"));
			GameObject weps = new GameObject();
			weps.name = "Weps";
			// Parenting first and then copying the world pose gives the container a zero local
			// offset under the holder.
			weps.transform.parent = WeaponHolder.transform;
			weps.transform.position = WeaponHolder.transform.position;
			weps.transform.rotation = WeaponHolder.transform.rotation;
			GameObject clone = (GameObject)UnityEngine.Object.Instantiate(Weapon, weps.transform.position, weps.transform.rotation);
			clone.transform.parent = weps.transform;
		}
	}

	public virtual void FindWeaponHolder()
	{
		// Cached at Start, and found again on Use once the cached holder is gone, as when a rig
		// is spawned later by the menu or the set switch.
		WeaponHolder = GameObject.Find("WeaponHolder");
	}

	public virtual void Main()
	{
	}
}
