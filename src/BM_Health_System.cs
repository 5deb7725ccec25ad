/*
 * Keeps an object's health, filters incoming damage through a resistance for each of eleven damage
 * types, and reacts to the result with hurt, heal or death effects. ApplyDamage is a coroutine
 * that takes a Vector2 whose x is the raw amount and whose y is the damage type. It subtracts the
 * filtered amount at once, waits one frame, then messages hit receivers and either calls Die or
 * plays hurt or heal feedback by comparing health with its value before the hit. Update pulls
 * health back down to MaxHealth each frame. The private DEAD flag links the two paths: once set,
 * ApplyDamage never calls Die again and plays no hurt or heal feedback. Die plays a random death
 * sound, removes or spawns the configured objects, plays a death clip, messages death receivers
 * and can delete the whole GameObject after a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
//This script can be put on a Parent GameObject or directly on the GameObject Prefab, when using it as a Prefab in another scene (cloned). This will reduce the amount of work for You, if this has a lot of child GameObjects.
public class BM_Health_System : MonoBehaviour
{
	//A simple script, which takes the amount of Damage that this GameObject should recive as a parameter and decreses the Object's Health by that amount.
	//Simple sctipt which uses Vecto2 to pass two Values - damage amount and damage type.
	//If there is an animation, this script will play the animations of death and hurt.
	//It is possible to set custom amount of animations clips (Up to 5)
	//You can set up to 3 GameObjects that will get hte massge upon Being Hit, RemoteDeath (as a method of distructing the objects that are not a part of this GameObject Prefab)
	//The amount of sounds is adjustable. There are three type of sounds - sounds played upon hurt, sounds played upon death and sounds played upon healing. It is however not mandatory to use all three kinds, they can be left blank.
	//Damage Types are ints between 0 and 10. If the resistance is higher than 100, this Damage Type will have a heal effect towards this Object.
	//It is possible to round the filtered damage by the resistances with a precision from 0 to 100.
	
	[Header("Health and Max Health")]
	[Tooltip("The amount of health the Object has at the moment - if it falls to or below 0, the object will die.")]
	public float							CurrentHealth = 100f;
	/// <summary>
	/// The cap is enforced only in Update, not in ApplyDamage, so right after a heal CurrentHealth
	/// can be above this value until the next Update runs.
	/// </summary>
	[Tooltip("What is the maximum amount of Health, that this object can have? (Health will never exceed this number)")]
	public float							MaxHealth = 100f;
	
	[Space(5)]
	
	[Tooltip("If there is any animation, specify the object which has the Animation component attached with all death animation clips (up to five of them) and hit animation clips (also up to 5). The first clip file for hit should be named Hit_Animation1 and if there are more: Hit_Animation2, Hit_Animation3, Hit_Animation4 and Hit_Animation5. The first clip file for death should be named Death and if there are more: Death2, Death3, Death4 and Death5.")]
	public Animation						AnimationsObject;
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so a value of 3 rolls 0, 1 or 2
	/// and plays Hit_Animation1 to Hit_Animation3. An index of 5 or more matches no clip and plays
	/// nothing, and 0 or less turns hit animations off.
	/// </summary>
	[Tooltip("Upon being hit, an Object can have up to 5, randomized animations of being hit. The first clip file for hit should be named Hit_Animation1 and if there are more: Hit_Animation2, Hit_Animation3, Hit_Animation4 and Hit_Animation5.")]
	public int								MaxHitAnimations = 1;
	[Tooltip("[ADVANCED:] Upon being hit, this GameObject can send a message to start function Hit() on up to 3 different gameObjects (for example to start an Alarm upon hitting an Enemy, or to shake a camera when the Player get's hit).")]
	public bool 							SendMessageOnBeingHit;
    /// <summary>
    /// Every non-null receiver gets a Hit message after each application of damage that reaches the
    /// end of the waited frame, whether the hit hurt, healed, changed nothing or came after death.
    /// </summary>
    public GameObject                       HitMessageReciever1;
    public GameObject                       HitMessageReciever2;
    public GameObject                       HitMessageReciever3;
	
	[Space(5)]
	
	[Tooltip("If this Object plays randomized sounds upon being hit, specify which AudioSource will play them.")]
	public AudioSource						SoundSource;
	[Tooltip("Does this object spawn anything, when it's hurt (like blood splat, independent from weapon that dealt the damage)? If yes, specify the GameObject or Prefab, which will be spawned in the center of the Object, when it's health decreses.")]
	public GameObject						SpawnOnHurt;
	[Tooltip("How many Hurt Sounds does this Object have? They will be played when the Object's Health decreases. You can specify up to 5 Hurt Sounds to randomize from.")]
	public int								MaxHurtSounds = 1;
	/// <summary>
	/// Slots are picked by a roll from 0 to MaxHurtSounds - 1, so with MaxHurtSounds = 2 only
	/// HurtSound1 and HurtSound2 can ever play.
	/// </summary>
	public AudioClip						HurtSound1;
	public AudioClip						HurtSound2;
	public AudioClip						HurtSound3;
	public AudioClip						HurtSound4;
	public AudioClip						HurtSound5;
	[Tooltip("How many Heal Sounds does this Object have? They will be played whenn the Object's Health increases. You can specify up to 5 Heal Sounds to randomize from.")]
	public int								MaxHealSounds = 1;
	/// <summary>
	/// Picked the same way as the hurt sounds, by a roll from 0 to MaxHealSounds - 1.
	/// </summary>
	public AudioClip						HealSound1;
	public AudioClip						HealSound2;
	public AudioClip						HealSound3;
	public AudioClip						HealSound4;
	public AudioClip						HealSound5;
	[Tooltip("How many Death Sounds does this Object have? They will be played when the Object's Health increases. You can specify up to 5 Heal Sounds to randomize from.")]
	public int								MaxDeathSounds = 1;
	/// <summary>
	/// Death clips are played through AudioSource.PlayClipAtPoint in Die, not through SoundSource
	/// itself. That plays them from a separate temporary object, so they keep playing if this
	/// GameObject is destroyed.
	/// </summary>
	public AudioClip						DeathSound1;
	public AudioClip						DeathSound2;
	public AudioClip						DeathSound3;
	public AudioClip						DeathSound4;
	public AudioClip						DeathSound5;
	
	/// <summary>
	/// RoundUpTo is a multiplier, not a digit count. The filtered damage is multiplied by it,
	/// rounded to the nearest whole number and divided back. So 10 keeps one decimal (12.345
	/// becomes 123.45, then 123, then 12.3) and 1 keeps whole numbers.
	/// </summary>
	[Header("Percentages of Damage Resistances")]
	
	[Tooltip("To how many digits the filtered damage should be rounded up? 1 will bring an integer, 10 will round it up to 0.0, 100 will round it to 0.00.")]
	public int								RoundUpTo							= 1;
	
	[Space(5)]
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	public string 							DamageType0							= "Normal Damage";
	/// <summary>
	/// A percentage of the raw damage that is taken away. 25 turns 40 damage into 30 and 100
	/// cancels it. Above 100 the result turns negative and heals: 150 turns 40 damage into a 20
	/// health gain. A negative value raises the damage: -50 turns 40 into 60.
	/// </summary>
	public float							ResistAgainstType0;
	
	[Space(5)]
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	public string 							DamageType1							= "Piercing Damage";
	public float							ResistAgainstType1;
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	[Space(5)]
	
	public string 							DamageType2							= "Slash Damage";
	public float							ResistAgainstType2;
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	[Space(5)]
	
	public string 							DamageType3							= "Fire Damage";
	public float							ResistAgainstType3;
	
	[Space(5)]
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	
	public string 							DamageType4							= "Magic Damage";
	public float							ResistAgainstType4;
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	[Space(5)]
	
	public string 							DamageType5							= "Electric Damage";
	public float							ResistAgainstType5;
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	[Space(5)]
	
	public string 							DamageType6							= "Dark Damage";
	public float							ResistAgainstType6;
	
	[Space(5)]
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	
	public string 							DamageType7							= "Holy Damage";
	public float							ResistAgainstType7;
	
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	[Space(5)]
	
	public string 							DamageType8							= "Explosive Damage";
	public float							ResistAgainstType8;
	
	[Space(5)]
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	
	public string 							DamageType9							= "Corrosive Damage";
	public float							ResistAgainstType9;
	
	[Space(5)]
	[Tooltip("The names of Damage Types are purely for the work management purposes only. Feel free to change their respective default names inside this script for the purposes of Your project. [HINT:] If Resistance is higher than 100, this DamageType will Heal this Object.")]
	
	public string 							DamageType10						= "Ultimate Damage";
	public float							ResistAgainstType10;

    /// <summary>
    /// Read only at the end of Die. A delay longer than the chosen death clip lets that clip finish
    /// before the object disappears.
    /// </summary>
    [Tooltip("Should this GameObject be deleted upon death? The deletion can be delayed by the variable below.")]
	[Space(20)]
	
	[Header("Death Options and Features")]
	public bool					 			DeleteOnDeath;
	[Tooltip("After how long (in seconds) this GameObject should be deleted when dying?")]
	public float							DeletionDelay;
	/// <summary>
	/// Only the agent component is destroyed; its GameObject stays.
	/// </summary>
	[Tooltip("[ADVANCED:] Should the NavmeshAgent of this Object be destroyed upon dying? If yes, drag the NavMeshAgent component here.")]
	public NavMeshAgent						StopNavMeshAgent;
	/// <summary>
	/// These objects and the components below are destroyed in Die, each only if its slot is
	/// filled.
	/// </summary>
	[Tooltip("You can set up to 3 Objects to be instantly destroyed upon Death. This option is not mandatory.")]
	[Space(5)]
	public GameObject						ObjectToDestroyOnDeath;
	[Tooltip("You can set up to 3 Objects to be instantly destroyed upon Death. This option is not mandatory.")]
	public GameObject						ObjectToDestroyOnDeath2;
	[Tooltip("You can set up to 3 Objects to be instantly destroyed upon Death. This option is not mandatory.")]
	public GameObject						ObjectToDestroyOnDeath3;
	[Tooltip("You can set up to 5 Objects and Components to be instantly destroyed upon Death. This option is not mandatory.")]
	[Space(5)]
	public Component						ComponentToDestroyOnDeath;
	[Tooltip("You can set up to 5 Objects and Components to be instantly destroyed upon Death. This option is not mandatory.")]
	public Component						ComponentToDestroyOnDeath2;
	[Tooltip("You can set up to 5 Objects and Components to be instantly destroyed upon Death. This option is not mandatory.")]
	public Component						ComponentToDestroyOnDeath3;
	[Tooltip("You can set up to 5 Objects and Components to be instantly destroyed upon Death. This option is not mandatory.")]
	public Component						ComponentToDestroyOnDeath4;
	[Tooltip("You can set up to 5 Objects and Components to be instantly destroyed upon Death. This option is not mandatory.")]
	public Component						ComponentToDestroyOnDeath5;
	
	/// <summary>
	/// Spawned copies take this object's position and rotation but get no parent, so they remain
	/// after this GameObject is deleted.
	/// </summary>
	[Space(5)]
	[Tooltip("You can set up to 3 GameObject to be spawned upon death. This option is not mandatory.")]
	public GameObject						ObjectToSpawnOnDeath1;
	[Tooltip("You can set up to 3 GameObject to be spawned upon death. This option is not mandatory.")]
	public GameObject						ObjectToSpawnOnDeath2;
	[Tooltip("You can set up to 3 GameObject to be spawned upon death. This option is not mandatory.")]
	public GameObject						ObjectToSpawnOnDeath3;
	
	[Tooltip("Does the death of this object have an animation?")]
	[Space(10)]
	
	[Header("Deah Types")]
	
	public bool   							DeathHasAnimation;
	/// <summary>
	/// Number of death clips Die rolls from. 1 always plays Death, and 3 picks among Death, Death2
	/// and Death3.
	/// </summary>
	[Tooltip("How many Death animation clips is the Animations Object using? Up to 5 death animations are supported.")]
	public int								MaxAnimationsObjects = 1;
	
	[Tooltip("[ADVANCED] Remote Death: Upon death, the Object will send a message to start a function called Death() on up to five different GameObjects and if DeleteOnDeath is True, this object will be destroyed after given time. Hint: Use this method if you want to invoke Death Function in different scripts, even C# or Boo.")]
	[Space(10)]
	
	public bool  							SendMessageOnDeath;
	/// <summary>
	/// Each filled receiver gets one Death message from Die. DontRequireReceiver means a target
	/// without a Death method raises no error.
	/// </summary>
	public GameObject           			DeathMessageReciever1;
    public GameObject           			DeathMessageReciever2;
    public GameObject           			DeathMessageReciever3;
    public GameObject           			DeathMessageReciever4;
    public GameObject           			DeathMessageReciever5;
	
	[Space(10)]
	[Tooltip("[ADVANCED] Custom Death Scenario: Executes the code written by the user in the Custom Death Space inside this script (bottom) and then, if DestroyOnDeath is True, destroys this GameObject.")]
	public bool 							CustomDeathType;
	
	/// <summary>
	/// Set before Die is called. A second lethal hit, which also finds health at or below zero,
	/// therefore cannot run Die again.
	/// </summary>
	private bool 							DEAD;
	private float							Damage;
	private int								DamageType;
	
	/// <summary>
	/// Being an iterator, none of this body runs until it is driven, for example by StartCoroutine.
	/// A plain call only returns an enumerator and leaves health unchanged. The y component is cast
	/// to int, which truncates toward zero, so 2.9 selects type 2. A type outside 0 to 10 matches
	/// no branch and deals nothing.
	/// </summary>
	public virtual IEnumerator ApplyDamage(Vector2 DamagePack)                                                                                                                                                                      //On the target's side 
	{
		float 								RawDamage			= DamagePack.x;
		int 								DamageType 			= (int)DamagePack.y;

		
		//New version with variety of damage types:
		float 								PureDamage;
		// Health before this hit. It is compared after the yield to choose hurt or heal feedback,
		// so changes made by other hits or by Update during the waited frame also count.
		float 								TempHealth			= CurrentHealth;
		float								Absorbed;
		
		
		
		// The eleven branches below repeat one formula with a different resistance field, so a
		// change to the formula has to be made in each of them.
		if(DamageType == 0)
		{
			// Worked through with raw 40, resistance 25 and RoundUpTo 1: 10 is absorbed, 30 is
			// left, rounding keeps 30, and health goes from 100 to 70. A zero resistance skips the
			// multiplication but gives the same result as the formula would.
			if(ResistAgainstType0 != 0) 				{Absorbed = RawDamage * (ResistAgainstType0 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 1)
		{
			if(ResistAgainstType1 != 0) 				{Absorbed = RawDamage * (ResistAgainstType1 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 2)
		{
			if(ResistAgainstType2 != 0) 				{Absorbed = RawDamage * (ResistAgainstType2 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 3)
		{
			if(ResistAgainstType3 != 0) 				{Absorbed = RawDamage * (ResistAgainstType3 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 4)
		{
			if(ResistAgainstType4 != 0) 				{Absorbed = RawDamage * (ResistAgainstType4 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}

		if(DamageType == 5)
		{
			if(ResistAgainstType5 != 0) 				{Absorbed = RawDamage * (ResistAgainstType5 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 6)
		{
			if(ResistAgainstType6 != 0) 				{Absorbed = RawDamage * (ResistAgainstType6 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 7)
		{
			if(ResistAgainstType7 != 0) 				{Absorbed = RawDamage * (ResistAgainstType7 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 8)
		{
			if(ResistAgainstType8 != 0) 				{Absorbed = RawDamage * (ResistAgainstType8 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 9)
		{
			if(ResistAgainstType9 != 0) 				{Absorbed = RawDamage * (ResistAgainstType9 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		if(DamageType == 10)
		{
			if(ResistAgainstType10 != 0) 				{Absorbed = RawDamage * (ResistAgainstType10 / 100); PureDamage = RawDamage - Absorbed;} else {PureDamage = RawDamage;} PureDamage = (Mathf.Round(PureDamage * RoundUpTo) / RoundUpTo); CurrentHealth -= PureDamage;
		}
		
		// Waits one frame before any reaction. Every hit landing in the same frame has then been
		// subtracted before the death check, and Update has already run and may have clamped a
		// heal back to MaxHealth.
		yield return null;
		
		// Sent before the death check and without looking at DEAD, so receivers hear about the
		// lethal hit and about hits after death too.
		if(SendMessageOnBeingHit)
		{
            if(HitMessageReciever1 != null) 	{HitMessageReciever1.SendMessage("Hit",  SendMessageOptions.DontRequireReceiver);};
			if(HitMessageReciever2 != null) 	{HitMessageReciever2.SendMessage("Hit",  SendMessageOptions.DontRequireReceiver);};
			if(HitMessageReciever3 != null) 	{HitMessageReciever3.SendMessage("Hit",  SendMessageOptions.DontRequireReceiver);};
		}
		
		//Optimized version with animation control
		if (CurrentHealth <= 0 && DEAD != true) 
		{
			DEAD = true;
			Die ();
			// The lethal hit gets no hurt spawn, animation or sound here; its feedback comes only
			// from Die.
			yield break;
		} 
		else if (DEAD != true)
		{
			// Only a real drop counts as hurt. A zero net change, such as a resistance of exactly
			// 100 or an unknown type, plays neither hurt nor heal effects.
			if (CurrentHealth < TempHealth) 
			{
				if(SpawnOnHurt != null) {Instantiate(SpawnOnHurt, transform.position, transform.rotation);}
				

				if (MaxHitAnimations >= 1 && AnimationsObject != null) 
				{
					
					// Rewind puts the clips back to their start, so a hit during a running hit
					// clip restarts the animation.
					AnimationsObject.Rewind ();
					
					// A roll r always implies MaxHitAnimations >= r + 1, so the count checks on
					// the lines below only repeat the range bound.
					int 					RollTheHitAnim			= Random.Range(0,MaxHitAnimations);
					
					if(RollTheHitAnim == 0) 									AnimationsObject.Play("Hit_Animation1");
					if(RollTheHitAnim == 1 && MaxHitAnimations >= 2) 			AnimationsObject.Play("Hit_Animation2");
					if(RollTheHitAnim == 2 && MaxHitAnimations >= 3) 			AnimationsObject.Play("Hit_Animation3");
					if(RollTheHitAnim == 3 && MaxHitAnimations >= 4) 			AnimationsObject.Play("Hit_Animation4");
					if(RollTheHitAnim == 4 && MaxHitAnimations >= 5) 			AnimationsObject.Play("Hit_Animation5");
				
				}
				
				

				// PlayOneShot layers the clip over whatever SoundSource is already playing instead
				// of replacing it, so rapid hits can overlap.
				if (MaxHurtSounds >= 1 && SoundSource != null) 
				{
					
					int RollTheHurtSound = Random.Range (0, MaxHurtSounds);
					
					if(RollTheHurtSound == 0) 	SoundSource.PlayOneShot(HurtSound1);
					if (RollTheHurtSound == 1 && MaxHurtSounds >= 2) SoundSource.PlayOneShot(HurtSound2);
					if (RollTheHurtSound == 2 && MaxHurtSounds >= 3) SoundSource.PlayOneShot(HurtSound3);
					if (RollTheHurtSound == 3 && MaxHurtSounds >= 4) SoundSource.PlayOneShot(HurtSound4);
					if (RollTheHurtSound == 4 && MaxHurtSounds >= 5) SoundSource.PlayOneShot(HurtSound5);
				}
			}
			
			// Reached when a resistance above 100 turned the damage negative. Only a sound plays,
			// with no spawn or animation. At full health Update may already have clamped the gain
			// away during the waited frame, leaving health equal to TempHealth and no heal sound.
			if (CurrentHealth > TempHealth) 
			{
				
				if (MaxHealSounds >= 1 && SoundSource != null) 
				{
					
					int RollTheHealSound = Random.Range (0, MaxHealSounds);
					
					if(RollTheHealSound == 0) 	SoundSource.PlayOneShot(HealSound1);
					if (RollTheHealSound == 1 && MaxHealSounds >= 2) SoundSource.PlayOneShot(HealSound2);
					if (RollTheHealSound == 2 && MaxHealSounds >= 3) SoundSource.PlayOneShot(HealSound3);
					if (RollTheHealSound == 3 && MaxHealSounds >= 4) SoundSource.PlayOneShot(HealSound4);
					if (RollTheHealSound == 4 && MaxHealSounds >= 5) SoundSource.PlayOneShot(HealSound5);
				}
			}
		}
	}
	
	public virtual void Update ()
	{
		// Runs once per frame while the component is enabled; it is the only place MaxHealth is
		// applied.
		if(CurrentHealth > MaxHealth) {CurrentHealth = MaxHealth;}
	}
	
	public virtual void Die()
	{
		// Rolls from 0 to MaxDeathSounds - 1. Only the first case also requires MaxDeathSounds >
		// 0, so with a count of 0 the roll of 0 plays nothing.
		int VariedSounds = Random.Range (0, MaxDeathSounds);
		
		if(VariedSounds == 0 && SoundSource != null && MaxDeathSounds > 0) 
		{
			// Stop cuts any hurt or heal sound still playing on SoundSource before the death clip
			// starts at that source's position.
			SoundSource.Stop ();	AudioSource.PlayClipAtPoint (DeathSound1, SoundSource.transform.position);
		}
		
		if(VariedSounds == 1 && SoundSource != null) 
		{
			SoundSource.Stop ();	AudioSource.PlayClipAtPoint (DeathSound2, SoundSource.transform.position);
		}
		
		if(VariedSounds == 2 && SoundSource != null) 
		{
			SoundSource.Stop ();	AudioSource.PlayClipAtPoint (DeathSound3, SoundSource.transform.position);
		}
		
		if(VariedSounds == 3 && SoundSource != null) 
		{
			SoundSource.Stop ();	AudioSource.PlayClipAtPoint (DeathSound4, SoundSource.transform.position);
		}
		
		if(VariedSounds == 4 && SoundSource != null) 
		{
			SoundSource.Stop ();	AudioSource.PlayClipAtPoint (DeathSound5, SoundSource.transform.position);
		}
		
		// Removal order matters little here, since Destroy takes effect at the end of the frame.
		// So the objects and components below still exist while the rest of Die runs.
		if(StopNavMeshAgent != null) {Destroy(StopNavMeshAgent);}
		if(ObjectToSpawnOnDeath1 != null) {Instantiate(ObjectToSpawnOnDeath1, transform.position, transform.rotation);}
		if(ObjectToSpawnOnDeath2 != null) {Instantiate(ObjectToSpawnOnDeath2, transform.position, transform.rotation);}
		if(ObjectToSpawnOnDeath3 != null) {Instantiate(ObjectToSpawnOnDeath3, transform.position, transform.rotation);}
		// A delay of 0 removes the object at the end of the current frame, not at this line.
		if(ObjectToDestroyOnDeath != null) {Destroy(ObjectToDestroyOnDeath,0);}
		if(ComponentToDestroyOnDeath != null) {Destroy(ComponentToDestroyOnDeath,0);}
		if(ObjectToDestroyOnDeath2 != null) {Destroy(ObjectToDestroyOnDeath2,0);}
		if(ComponentToDestroyOnDeath2 != null) {Destroy(ComponentToDestroyOnDeath2,0);}
		if(ObjectToDestroyOnDeath3 != null) {Destroy(ObjectToDestroyOnDeath3,0);}
		if(ComponentToDestroyOnDeath3 != null) {Destroy(ComponentToDestroyOnDeath3,0);}
		if(ComponentToDestroyOnDeath4 != null) {Destroy(ComponentToDestroyOnDeath4,0);}
		if(ComponentToDestroyOnDeath5 != null) {Destroy(ComponentToDestroyOnDeath5,0);}
		
		if (DeathHasAnimation == true) 
		{
			//Optimized:
			if(AnimationsObject != null)
			{
				// Each pick rewinds all clips before playing. With MaxAnimationsObjects 2 the roll
				// is 0 or 1 and plays Death or Death2, and an AnimationsObject left empty skips
				// death animation entirely.
				int RollTheDeathPool;	RollTheDeathPool = Random.Range(0,(MaxAnimationsObjects));
				
				if(RollTheDeathPool == 0) 										{AnimationsObject.Rewind ();	AnimationsObject.Play("Death");}
				if(RollTheDeathPool == 1 && MaxAnimationsObjects >= 2) 			{AnimationsObject.Rewind ();	AnimationsObject.Play("Death2");}
				if(RollTheDeathPool == 2 && MaxAnimationsObjects >= 3) 			{AnimationsObject.Rewind ();	AnimationsObject.Play("Death3");}
				if(RollTheDeathPool == 3 && MaxAnimationsObjects >= 4) 			{AnimationsObject.Rewind ();	AnimationsObject.Play("Death4");}
				if(RollTheDeathPool == 4 && MaxAnimationsObjects >= 5) 			{AnimationsObject.Rewind ();	AnimationsObject.Play("Death5");}
			}
		}
		
		
		
		// Sent after the spawns, removals and death animation above have been started, so
		// receivers act on an object already marked DEAD.
		if(SendMessageOnDeath)
		{
			if(DeathMessageReciever1 != null) 	{DeathMessageReciever1.SendMessage("Death",  SendMessageOptions.DontRequireReceiver);};
			if(DeathMessageReciever2 != null) 	{DeathMessageReciever2.SendMessage("Death",  SendMessageOptions.DontRequireReceiver);};
			if(DeathMessageReciever3 != null) 	{DeathMessageReciever3.SendMessage("Death",  SendMessageOptions.DontRequireReceiver);};
			if(DeathMessageReciever4 != null) 	{DeathMessageReciever4.SendMessage("Death",  SendMessageOptions.DontRequireReceiver);};
			if(DeathMessageReciever5 != null) 	{DeathMessageReciever5.SendMessage("Death",  SendMessageOptions.DontRequireReceiver);};
		}
		
		// Code added here runs before the deletion below is scheduled, while everything not
		// removed above still exists.
		if(CustomDeathType)
		{
			//Hint! This is the Custom Death Type! You can add whatever code you need here!
		}
		
		// The whole GameObject, this component included, goes after DeletionDelay seconds. Until
		// then further ApplyDamage calls still change health and send Hit messages, but DEAD stops
		// any further death or feedback.
		if(DeleteOnDeath) {Destroy(gameObject, DeletionDelay);}
	}
	
	public virtual void Main ()
	{
	}
}
