using System.Collections;
using UnityEngine;
[System.Serializable]
public class BM_Weapon_System : MonoBehaviour
{
	[Tooltip("What does the Primary Attack spawn? (A Projectile with the BM Projectile System, or a Damage Area with the BM Damage Area System)")]
	[Header("Primary Attack")]
	public	GameObject	PrimaryAttack;
	[Tooltip("Where is the Primary Attack spawned? It takes this point's position and rotation. If this field is left empty, it will be this object's center.")]
	public	Transform	FirePoint;
	[Tooltip("How many seconds pass between two Primary Attacks?")]
	public	float	PrimaryInterval	=	0.5f;
	bool	PrimaryCoolingDown;
	/// <summary>
	/// Spawns one Primary Attack unless the last one is still cooling down, then waits out the
	/// interval. It can be asked every frame: the calls in between spawn nothing.
	/// </summary>
	public virtual IEnumerator Fire_Primary()
	{
		if (PrimaryCoolingDown)
		{
			yield break;
		}
		PrimaryCoolingDown = true;
		Transform Origin	=	FirePoint != null ? FirePoint : transform;
		Instantiate(PrimaryAttack, Origin.position, Origin.rotation);
		yield return new WaitForSeconds(PrimaryInterval);
		PrimaryCoolingDown = false;
	}
}
