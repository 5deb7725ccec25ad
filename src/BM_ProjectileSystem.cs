/*
 * Moves a trigger-collider projectile along its own forward axis every physics step, optionally
 * curving it down with delayed gravity and turning it to face its motion. Each step it also
 * raycasts over the distance just covered, so a fast projectile is pulled back onto a surface it
 * would otherwise skip past. Start arms the timers: the gravity delay, self-destruction when
 * nothing is hit, and repeating damage falloff. The first trigger contact sets SomethingWasHit,
 * which stops movement and the looping flight sound. That contact is then handed to TargetHit or
 * WallHit according to the other collider's tag, and those routines deal damage, spawn effects,
 * push the hit body, then stick, destroy the projectile, or remove only this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class BM_ProjectileSystem : MonoBehaviour
{
	/// <summary>
	/// Given in world units per second. FixedUpdate applies it by moving the transform, not by
	/// setting rigidbody velocity.
	/// </summary>
	[Tooltip("What's the speed of this Projectile?")]
	[Header("Projectile Features")]
	public	float	Speed;
	/// <summary>
	/// Serves as the mask for the step-over raycast in FixedUpdate and for the sparks raycast in
	/// WallHit. Whether OnTriggerEnter fires at all is decided by the physics layers, not by this
	/// mask.
	/// </summary>
	[Tooltip("What are the layers, which can be hit with this projectile (like the enviroment and the targets)? [CAUTION!]: Make sure, that this Projectile's layer is NOT on this list, otherwise the physics may not work properly for it. [CAUTION 2:] This check is used for Targeting and detecting collisions with fast-moving projectiles, but it is NOT the same as setting Physics Layers of the Projectile. It's best to set this variable to the same collision pattern as the Physics Layer this object is on, excluding it's own Layer.)")]
	public	LayerMask	HitAgainst;
	/// <summary>
	/// Fraction of the smallest collider half-extent that is left overlapping a surface when a step
	/// is corrected. With 0.1, the centre is put back 90% of that extent from the hit point.
	/// </summary>
	[Tooltip("The width of the collider's skin on this projectile used by the marvelous DontGoThroughThings script, availabe freely at www.wiki.unity3d.com . In most cases this value does not need to be changed, unless the Projectile still passes through things on HitAgainst layers.")]
	public	float	skinWidth	=	0.1f;
	[Tooltip("Does this Projectile deal damage on hit?")]
	[Space(5f)]
	public	bool	DealsDamage;
	[Tooltip("What's the damage, that this Projectile will deal?")]
	public	int	Damage;
	[Tooltip("[OPTIONAL] What type of damage will it deal? Damage type is specified with a number and it is used for Resistances against various Damage Types in the BM Health System script. Changing this variable is not mandatory.")]
	public	int	DamageType;
	[Tooltip("How much does the Damage decrease over time? (For example: A shotgun projectile, which deals less damage to the targets standing farther away than on point-blank range).  [HINT:] Set this to a negative number (like -1), to get a damage increase over time!")]
	public	float	DamageFallOff;
	[Tooltip("After how many seconds the Fall Off will start?")]
	public	float	DamageFallOffAfter;
	[Tooltip("What's the interval (in seconds) between each Damage fall off?")]
	public	float	DamageFallOffInterval;
	[Tooltip("What's the limit, at which the fall off will stop working? (In other words: the Damage will not fall below or go higher than this value)")]
	public	float	DamageLimit;
	[Tooltip("Does this Projectile spawn anything on any impact? (Like spawning an explosion on rocket impact or summoning a creature from a magic spell)")]
	[Space(5f)]
	public	bool	SpawnObjectOnImpact;
	[Tooltip("Object, which will be spawned on any impact (Like explosion's Damage Area)")]
	public	GameObject	ImpactObject;
	[Space(5f)]
	[Tooltip("What are the Tags of the objects which can recieve damage or be pushed/pulled by this projectile's force?")]
	public	string	TargetTag	=	"Enemy";
	[Tooltip("Should this Projectile be affected by Gravity? [Rigidbody must not be set to Kinematic!]")]
	[Space(5f)]
	public	bool	ApplyGravity;
	[Tooltip("How strong is the gravity force on this Projectile?")]
	public	float	Gravity;
	[Tooltip("After how many seconds the gravity should kick in? (before it happens, the Projectile flies straight).")]
	public	float	GravityDelay;
	/// <summary>
	/// Stays false until GravityPlease's delay ends, and FixedUpdate adds gravity only while it is
	/// true.
	/// </summary>
	bool	GravityOpen;
	[Space(5f)]
	[Tooltip("Should the projectile face the direction it moves? (f.e. an arrow, always pointing to the direction it flies on an arc)")]
	public	bool	FaceMoveDirection;
	[Tooltip("Does this Projectile apply pushing force on Rigidbodies?")]
	public	bool	ApplyForce;
	[Tooltip("If it applies force on hit, how strong will it be?")]
	public	float	Force;
	[Tooltip("Should this projectile stay in the impact position on the hit object? (like arrows, which stay in the body or enviroment after impact.) [ADVANCED:] When this option is true, the collisions will be automatically disabled on impact, so the Projectile won't cause any physics' glitches. [CAUTION:] Distance, at which the projectile stops is framerate dependant. That means, it may be random.")]
	[Space(5f)]
	public	bool	StickToHitObject;
	[Tooltip("You can set an exeption to the above StickToHitObject rule. The Projectile can be set to still be deleted upon impact with the Target (for example when your arrows look good when hitting enviroment, but the Target's collider is not precise enough to handle arrows sticking out of it.")]
	public	bool	DoNotStickToTarget;
	[Tooltip("If the above is true, how far should the Projectile penetrate the hit object?")]
	public	float	PenetrationAmount;
	[Space(5f)]
	[Tooltip("Does this projectile spawn something, when it hits an Object with a tag other than Target Tag, like a wall? (Think sparks or splinters)")]
	public	bool	SpawnSparks;
	[Tooltip("If the above is True, what is the GameObject to spawn on enviroment impact?")]
	public	GameObject	Sparks;
	[Tooltip("Does this projectile spawn something, when it hits a Target? (Like blood)")]
	public	bool	SpawnBlood;
	[Tooltip("If the above is True, what is the GameObject to spawn on Target impact?")]
	public	GameObject	BloodSplat;
	[Tooltip("If this Projectile uses any sounds, specify the AudioSource component which will play them.")]
	[Space(5f)]
	public	AudioSource	SoundSource;
	[Tooltip("Should this Projectile release a sound constantly, until it hits something? (For example, an arrow whistling while flying). If Yes, Drag the AudioClip of this sound here.")]
	public	AudioClip	ConstantSound;
	[Tooltip("Is there a sound when the Projectile hits an Object marked as Target?")]
	public	AudioClip	TargetHitSound;
	[Tooltip("Is there a sound when the Projectile hits something not marked as Target (like walls or other enviroment elements)")]
	public	AudioClip	EnviromentHitSound;
	[Tooltip("Should this projectile be destroyed after impact?")]
	[Space(5f)]
	public	bool	DestroyOnHit	=	true;
	[Tooltip("After how many seconds the Projectile will be destroyed if it hits something?")]
	public	float	DestroyDelayAfterHit;
	[Tooltip("Should this Projectile be destroyed if it doesn't hit anything?")]
	public	bool	DestroyIfNoHits;
	[Tooltip("After how many seconds the Projectile will be destroyed if it doesn't hit anything?")]
	public	float	DestroyDelayWithNoHit	=	30;
	[Tooltip("When the Projectile hits anything, a chosen object can be remotely destroyed (for example the particle effects of a rocket's propelling fire or a Damage Area of a shockwave).")]
	public	GameObject	DestroyObjectOnHit;
	[Tooltip("After how many seconds the above object should be destroyed?")]
	public	float	ObjectDestroyDelay;
	/// <summary>
	/// Set by the first trigger contact and never cleared. It stops movement, the flight sound and
	/// any further hit handling.
	/// </summary>
	bool	SomethingWasHit;
	/// <summary>
	/// Smallest half-extent of the collider's bounds, measured once in Awake. Steps no longer than
	/// this are not raycast.
	/// </summary>
	float	minimumExtent;
	float	partialExtent;
	float	sqrMinimumExtent;
	/// <summary>
	/// Rigidbody position at the end of the previous physics step, including any correction.
	/// </summary>
	Vector3	previousPosition;
	Rigidbody	myRigidbody;
	Vector3	moveDirection	=	Vector3.zero;
	GameObject	Target;
	float	LastPosition;
	float	CurPosition;
	RaycastHit	hit;
	[Space(10f)]
	[Tooltip("Set this True to allow the console to show the names of any objects hit by this Projectile.")]
	public	bool	DebugShowHit;
	/// <summary>
	/// Written on every trigger contact, even after the first hit. The hit routines read it for
	/// force and parenting.
	/// </summary>
	Collider	Col;
	public virtual void Awake()
	{
		if (this.rigidbody == null) 
		{
			Debug.LogError("Excuse me, but a Rigidbody component is required for the BM Projectile System to work. Please attach a Rigidbody and set it to not using Gravity and to be not kinematic for the best effect.");
		}
		if (this.collider == null || !this.collider.isTrigger) 
		{
			Debug.LogError("I'm truly sorry for interrupting, but BM Projectile System uses a Collider set as Trigger to detect collisions. If you want your projectile to hit anything, please attach a Collider set as Trigger to the " + transform.name + ". If this projectile is meant to not collide with anything, attach the Collider and set it inactive, to make this Error disappear.");
		}
		myRigidbody = this.rigidbody;
		previousPosition = myRigidbody.position;
		// Example: extents (0.05, 0.2, 0.5) give minimumExtent 0.05, partialExtent 0.045 with
		// skinWidth 0.1, and sqrMinimumExtent 0.0025.
		minimumExtent = Mathf.Min(Mathf.Min(this.collider.bounds.extents.x, this.collider.bounds.extents.y), this.collider.bounds.extents.z);
		partialExtent = minimumExtent * (1f - skinWidth);
		sqrMinimumExtent = minimumExtent * minimumExtent;
	}
	public virtual void Start()
	{
		if (ApplyGravity) 
		{
			StartCoroutine(GravityPlease());
		}
		if (DestroyIfNoHits) 
		{
			Destroy(this.gameObject, DestroyDelayWithNoHit);
		}
		if (DamageFallOff != 0) 
		{
			// The first call comes after DamageFallOffAfter seconds, then one every
			// DamageFallOffInterval seconds.
			InvokeRepeating("DamageFalling", DamageFallOffAfter, DamageFallOffInterval);
		}
	}
	public virtual IEnumerator GravityPlease()
	{
		GravityOpen = false;
		yield return new WaitForSeconds(GravityDelay);
		GravityOpen = true;
	}
	public virtual void DamageFalling()
	{
		// Example: Damage 10 and falloff 1.5 give 8.5, truncated to 8.
		Damage = (int)(Damage - DamageFallOff);
		// Clamps at DamageLimit in the direction of change. Later calls subtract again and are
		// clamped back, so with Damage 10, falloff 3 and limit 5 the sequence is 7, then 5, then
		// 5.
		if ((DamageFallOff > 0) && (Damage <= DamageLimit)) 
		{
			Damage = (int)DamageLimit;
			StopCoroutine("DamageFalling");
		}
		if ((DamageFallOff < 0) && (Damage >= DamageLimit)) 
		{
			Damage = (int)DamageLimit;
			StopCoroutine("DamageFalling");
		}
	}
	public virtual void Update()
	{
		// Restarting the clip whenever it stops makes it loop until the first hit without needing
		// the source's loop setting.
		if (ConstantSound != null && SoundSource != null && !SoundSource.isPlaying && !SomethingWasHit) 
		{
			SoundSource.clip = ConstantSound;
			SoundSource.Play();
		}
	}
	public virtual void FixedUpdate()
	{
		if (!SomethingWasHit) 
		{
			if (ApplyGravity && !this.rigidbody.isKinematic && GravityOpen) 
			{
				// Inside FixedUpdate, Time.deltaTime equals the fixed timestep. Gravity 9.8 with a
				// 0.02 step removes 0.196 from the vertical speed each step.
				myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, myRigidbody.velocity.y - (Gravity * Time.deltaTime), myRigidbody.velocity.z);
			}
			// Translate defaults to local space, so the projectile moves along its current facing,
			// which FaceMoveDirection may have turned.
			transform.Translate(Vector3.forward * Speed * Time.fixedDeltaTime);
			Vector3 movement	=	myRigidbody.position - previousPosition;
			float movementSqrMagnitude	=	movement.sqrMagnitude;
			// Comparing squared lengths avoids a square root on short steps, which need no
			// tunnelling check.
			if (!(movementSqrMagnitude <= sqrMinimumExtent)) 
			{
				float movementMagnitude	=	Mathf.Sqrt(movementSqrMagnitude);
				RaycastHit hitInfo	=	new RaycastHit();
				if (Physics.Raycast(previousPosition, movement, out hitInfo, movementMagnitude, HitAgainst.value)) 
				{
					// Puts the centre partialExtent short of the hit point along the path, so the
					// collider overlaps the surface and the trigger fires. Example: a 2-unit step
					// hitting at 1.2 units places it at 1.155.
					myRigidbody.position = hitInfo.point - movement / movementMagnitude * partialExtent;
				}
			}
			if (FaceMoveDirection) 
			{
				Vector3 currentVelocity	=	this.rigidbody.position - previousPosition;
				// LookRotation needs a nonzero direction, so a step without displacement keeps the
				// old rotation.
				if (currentVelocity != Vector3.zero) 
				{
					transform.rotation = Quaternion.LookRotation(currentVelocity);
				}
			}
			// Saved after the correction so the next step measures its movement from the corrected
			// point.
			previousPosition = myRigidbody.position;
		}
	}
	public virtual void OnTriggerEnter( Collider hit )
	{
		if (DebugShowHit) 
		{
			Debug.Log("DEBUG: Projectile named " + transform.name + " just hit an object named " + hit.transform.name + ".");
		}
		// Stored before the tag checks because TargetHit and WallHit read it for force and
		// parenting.
		Col = hit;
		// This branch sets SomethingWasHit, so the second branch cannot also run for the same
		// contact. StartCoroutine runs the routine at once up to its first yield, while Col still
		// holds this collider.
		if (hit.collider.tag == TargetTag && !SomethingWasHit) 
		{
			SomethingWasHit = true;
			if (!this.rigidbody.isKinematic) 
			{
				myRigidbody.velocity = Vector3.zero;
			}
			Target = hit.collider.gameObject;
			StartCoroutine(TargetHit());
			if (DestroyObjectOnHit != null) 
			{
				Destroy(DestroyObjectOnHit, ObjectDestroyDelay);
			}
		}
		if (hit.collider.tag != TargetTag && !SomethingWasHit) 
		{
			SomethingWasHit = true;
			if (!this.rigidbody.isKinematic) 
			{
				myRigidbody.velocity = Vector3.zero;
			}
			Target = hit.collider.gameObject;
			StartCoroutine(WallHit());
			if (DestroyObjectOnHit != null) 
			{
				Destroy(DestroyObjectOnHit, ObjectDestroyDelay);
			}
		}
	}
	public virtual IEnumerator TargetHit()
	{
		// The x component carries the damage and the y component the damage type. SendMessage
		// calls ApplyDamage on every script of the hit object, and DontRequireReceiver keeps
		// objects without that method from logging an error.
		Vector2 DamagePack	=	new Vector2(Damage, DamageType);
		if (DealsDamage) 
		{
			Target.SendMessage("ApplyDamage", DamagePack, SendMessageOptions.DontRequireReceiver);
			if (DebugShowHit) 
			{
				Debug.Log("DEBUG: Projectile named " + transform.name + " just sent " + Damage + " Damage Points of type " + DamageType + " to Target named " + Target.transform.name);
			}
		}
		if (SpawnObjectOnImpact) 
		{
			Instantiate(ImpactObject, this.transform.position, this.transform.rotation);
		}
		if (SpawnBlood) 
		{
			GameObject cloneBlood	=	(GameObject)Instantiate(BloodSplat, this.transform.position, this.transform.rotation);
			// The clone shares the projectile's rotation, so this moves it 0.7 units further along
			// the flight direction before it turns back to face the projectile.
			cloneBlood.transform.Translate(Vector3.forward * 0.7f);
			cloneBlood.transform.LookAt(this.transform);
		}
		if (TargetHitSound != null) 
		{
			AudioSource.PlayClipAtPoint(TargetHitSound, this.transform.position);
		}
		if (ApplyForce && Col.rigidbody != null) 
		{
			// Impulse applies the whole force at once along the flight direction.
			Col.rigidbody.AddForce(this.transform.forward.normalized * Force, ForceMode.Impulse);
		}
		if (StickToHitObject && !DoNotStickToTarget) 
		{
			if (!this.rigidbody.isKinematic) 
			{
				myRigidbody.velocity = Vector3.zero;
			}
			// Removing the rigidbody and parenting with world position kept lets the projectile
			// ride along with the hit object. Disabling the collider stops further trigger events.
			Destroy(myRigidbody);
			transform.SetParent(Col.transform, true);
			// With DestroyOnHit the script stays until the projectile goes, so its delayed destroy
			// below still runs.
			if (!DestroyOnHit) DestroyTheScript();
			this.collider.enabled = false;
		}
		if (DoNotStickToTarget) 
		{
			// Destroys the whole projectile after the current frame, whether or not DestroyOnHit
			// is set.
			Destroy(this.gameObject);
		}
		if (DestroyOnHit) 
		{
			// Waits one frame before scheduling the delayed destroy.
			yield return null;
			Destroy(this.gameObject, DestroyDelayAfterHit);
		}
		if (!DestroyOnHit) 
		{
			// Leaves the projectile in the scene with none of this behaviour running.
			DestroyTheScript();
		}
	}
	public virtual IEnumerator WallHit()
	{
		Vector2 DamagePack	=	new Vector2(Damage, DamageType);
		if (DealsDamage) 
		{
			Target.SendMessage("ApplyDamage", DamagePack, SendMessageOptions.DontRequireReceiver);
			if (DebugShowHit) 
			{
				Debug.Log("DEBUG: Projectile named " + transform.name + " just sent " + Damage + " Damage Points of type " + DamageType + " to Target named " + Target.transform.name);
			}
		}
		if (SpawnObjectOnImpact) 
		{
			Instantiate(ImpactObject, this.transform.position, this.transform.rotation);
		}
		if (SpawnSparks) 
		{
			RaycastHit SparkCheckHit	=	new RaycastHit();
			// Casts from the projectile's centre along its facing to find the surface point. If
			// the ray misses, no sparks are spawned.
			if (Physics.Raycast(this.transform.position, this.transform.forward, out SparkCheckHit, Mathf.Infinity, HitAgainst.value)) 
			{
				GameObject cloneSparks	=	(GameObject)Instantiate(Sparks, SparkCheckHit.point, this.transform.rotation);
				// Nudges the sparks 0.1 units along the projectile's direction, then turns them to
				// face the projectile.
				cloneSparks.transform.Translate(Vector3.forward * 0.1f);
				cloneSparks.transform.LookAt(this.transform);
			}
		}
		if (EnviromentHitSound != null) 
		{
			AudioSource.PlayClipAtPoint(EnviromentHitSound, this.transform.position);
		}
		if (ApplyForce && Col.rigidbody != null) 
		{
			Col.rigidbody.AddForce(this.transform.forward.normalized * Force, ForceMode.Impulse);
		}
		if (StickToHitObject) 
		{
			if (!this.rigidbody.isKinematic) 
			{
				myRigidbody.velocity = Vector3.zero;
			}
			Destroy(myRigidbody);
			// Destroying a component takes effect after the current frame, so the parenting and
			// collider lines below still run.
			if (!DestroyOnHit) DestroyTheScript();
			transform.SetParent(Col.transform, true);
			this.collider.enabled = false;
		}
		if (DestroyOnHit) 
		{
			yield return null;
			Destroy(this.gameObject, DestroyDelayAfterHit);
		}
		if (!DestroyOnHit) 
		{
			DestroyTheScript();
		}
	}
	public virtual void DestroyTheScript()
	{
		// Removes only this component. The GameObject and its other components stay.
		Destroy(this);
	}
	public virtual void Main()
	{
	}
}
