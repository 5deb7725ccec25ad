/// <summary>
/// Deals area damage from a spawned object, such as a blast or swing, by gathering colliders within
/// Range of AttackOrigin and filtering them by a cone angle, an optional line-of-sight ray and a
/// once-per-lifetime hit list. Awake fixes the schedule: one delayed call to Attack, or repeated
/// calls at a set interval, plus an optional self-destroy timer that ends the repeats. Each
/// accepted collider gets an ApplyDamage message with damage and type packed into a Vector2, an
/// optional impulse, and a hit effect and random sound. Objects tagged with TargetTag get Blood and
/// target sounds; any other object gets MissSparks and environment sounds. An optional forward ray
/// adds sparks on scenery and deals no damage.
/// </summary>
[System.Serializable]
public class BM_Damage_Area_System : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Sorts accepted hits into the target branch or the other branch; both branches send the same
    /// damage and force, and only the spawned effect and the sound set differ.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"What's the Tag of the Objects which are considered the Targets (which use Blood and Target Hit Sound, described in later variables)? [HINT:] For Example: Enemy or Weapon_Target.")]
    public string TargetTag = @"Enemy";
    /// <summary>
    /// Awake falls back to this object's own transform when empty; the position is the sphere
    /// centre and the start of every ray, and forward is the axis for the angle test and the
    /// environment ray.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"From where will the Attack be cast? Create an empty GameObject, make it a child of this weapon and place it in desired place to specify this point. All attacks will come from this point and all Angle calculations will be done using it's Z axis (blue) as front. If this field is left empty, Attack Origin will be this object's center.")]
    public UnityEngine.Transform AttackOrigin;
    /// <summary>
    /// Read only in Awake when the Invoke calls are scheduled, so changing it at runtime has no
    /// effect on this instance.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"After how many seconds should this attack be executed (think a fuse timer of a dynamite or a grenade)? (Counts from the moment of this Damage Area spawning)")]
    public float AttackDelay;
    /// <summary>
    /// Read only in Awake; it picks InvokeRepeating or a single Invoke of Attack.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"Should this Damage Area execute only a single attack (melee attacks, explosions, etc.), or should it repeat attacking with time interval (f.e. a shockwave, flying through the air)? Set False if it's a single attack, True if continous.")]
    public bool AttackConstantly;
    /// <summary>
    /// Seconds between repeated attacks after the first one, which fires at AttackDelay; for
    /// example, a delay of 0.5 and an interval of 0.2 give attacks at about 0.5, 0.7 and 0.9
    /// seconds.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"If the above is True, what is the interval between each attack?")]
    public float AttackRepeatInterval;
    /// <summary>
    /// When false, each GameObject that passes the angle and obstacle checks is stored in Targets
    /// and skipped by every later attack.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"If the Constant Attack is active, should this Damage Area hit the same targets multiple times? Set True if each target can be hit more than once. Set False, if each target should be hit only once in this Damage Area lifetime.")]
    public bool Multihit;
    [UnityEngine.TooltipAttribute (@"What Layers of Objects should be affected by this Damage Area's damage and/or push? (like Targets, clutter, explosive barrels, destructible enviroment, wooden crates etc.)")]
    public UnityEngine.LayerMask DamageLayers;
    /// <summary>
    /// Radius of the overlap sphere and the length of the environment ray; the obstacle ray and the
    /// per-collider rays are not limited by it.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"What is the range of this Damage Area?")]
    public float Range;
    /// <summary>
    /// Halved before use and compared with the angle between forward and the direction to the
    /// target's centre; 90 allows up to 45 degrees to each side, and 360 gives 180, which every
    /// angle passes.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"What is the Angle, in which Targets will be hit? Set it from 0 to 360. [INFO:] The Angle is calculated from the Attack Origin center, through it's Z axis (blue, as front), to the Target's center. It's highly adviced to add some margin of error!")]
    public float Angle = 360;
    [UnityEngine.TooltipAttribute (@"What is the Damage of this Damage Area? [ADVANCED:] Damage is sent to ApplyDamage() function in the BM Health System script, as a Vector2(SecondaryRayDamage,SecondaryDamageType) called DamagePack.")]
    public float Damage;
    [UnityEngine.TooltipAttribute (@"[OPTIONAL] What type of damage will it deal? Damage type is specified with a number and it is used for Resistances against various Damage Types in the BM Health System script. Changing this variable is not mandatory.")]
    public float DamageType;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area push or pull objects on Target Layers? The force is applied from the Attack Origin position.")]
    public bool AppliesForce;
    /// <summary>
    /// Multiplies the raw, unnormalized direction to the target, so the impulse grows with
    /// distance: a target 4 units away with Force 10 gets an impulse of size 40.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"If the above is True, how hard it does it push? [TIP:] Set this variable below zero (like -10, -50 etc.) to pull every Target towards this Damage Area, like a Vortex!")]
    public float Force;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area take obstacles into account? Targets obstructed by obstacles will not be hit.")]
    public bool PerformObstacleCheck;
    [UnityEngine.TooltipAttribute (@"What Layers should be taken into consideration while Obstacle Checking? (That is: Targets and obstacles. For example the Enemies, enviroment, force fields, etc.).")]
    public UnityEngine.LayerMask ObstacleCheckLayers;
    [UnityEngine.TooltipAttribute (@"What object should be spawned upon hitting a Target? If none, leave empty.")]
    public UnityEngine.GameObject Blood;
    [UnityEngine.TooltipAttribute (@"What object should be spawned upon hitting an object which is not a Target (like a wall)? If none, leave empty.")]
    public UnityEngine.GameObject MissSparks;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area simulate hitting enviroment? It's an additional Raycast (hitscan), going out of the front of the Attack Origin, spawning sparks on hit.")]
    public bool SimulateEnviromentHit;
    [UnityEngine.TooltipAttribute (@"What Layers can be hit by the above simuation?")]
    public UnityEngine.LayerMask SimEnviroment;
    [UnityEngine.SpaceAttribute (10f)]
    [UnityEngine.TooltipAttribute (@"If this Damage Area is supposed to use any sounds, please assign it's AudioSource Component here.")]
    public UnityEngine.AudioSource SoundSource;
    [UnityEngine.TooltipAttribute (@"If this Damage Area is supposed to play a sound in the moment when it's Spawned (like an explosion)? If yes, assign it's AudioClip here.")]
    public UnityEngine.AudioClip SpawnSound;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area play a sound constantly (for example a gravity vortex sound)? If so, assign it's AudioClip here.")]
    public UnityEngine.AudioClip ConstantSound;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area use Enviroment Hit Sounds, played when it hits a wall or object not marked with Target Tag?")]
    public bool HasEviromentHitSounds;
    /// <summary>
    /// Used as the exclusive upper bound of Random.Range, so 3 picks among slots 1 to 3; a value
    /// above 5 can pick an index with no slot and play nothing.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"How many sound clips are there for the Enviroment Hit Sounds to randomize from? (set from 0 to 5 and assign sounds in the fields below)")]
    public int MaxEnviromentHitSounds;
    public UnityEngine.AudioClip EnviromentHitSound1;
    public UnityEngine.AudioClip EnviromentHitSound2;
    public UnityEngine.AudioClip EnviromentHitSound3;
    public UnityEngine.AudioClip EnviromentHitSound4;
    public UnityEngine.AudioClip EnviromentHitSound5;
    [UnityEngine.TooltipAttribute (@"Should this Damage Area use Target Hit Sounds, when it hits an object marked with Target Tag? (set from 0 to 5 and assign sounds in the fields below)")]
    public bool HasTargetHitSounds;
    /// <summary>
    /// Same rule as MaxEnviromentHitSounds: exclusive upper bound of the random pick, with slots 1
    /// to 5 matched to indices 0 to 4.
    /// </summary>
    [UnityEngine.TooltipAttribute (@"How many sound clips are there for the Target Hit Sounds to randomize from?")]
    public int MaxTargetHitSounds;
    public UnityEngine.AudioClip TargetHitSound1;
    public UnityEngine.AudioClip TargetHitSound2;
    public UnityEngine.AudioClip TargetHitSound3;
    public UnityEngine.AudioClip TargetHitSound4;
    public UnityEngine.AudioClip TargetHitSound5;
    /// <summary>
    /// Result of the latest OverlapSphere call, replaced on every attack.
    /// </summary>
    UnityEngine.Collider[] AllTargets;
    /// <summary>
    /// GameObjects already hit by this instance; only filled when Multihit is false.
    /// </summary>
    System.Collections.ArrayList Targets = new System.Collections.ArrayList();
    /// <summary>
    /// Rebuilt as (Damage, DamageType) before each message; Damage 25 with type 2 sends (25, 2).
    /// </summary>
    UnityEngine.Vector2 DamagePack;
    [UnityEngine.SpaceAttribute (5f)]
    [UnityEngine.TooltipAttribute (@"Should this object be destroyed after a set amount of time")]
    public bool DestroyAfterTime = true;
    [UnityEngine.TooltipAttribute (@"If the above is True, after how many seconds it should be destroyed?")]
    public float DestroyAfter = 1F;
    [UnityEngine.TooltipAttribute (@"Set this True to allow the console to show the names of any objects hit by this Damage Area.")]
    public bool DebugShowHit;
    /// <summary>
    /// Sets up everything once: defaults the origin, schedules Attack by exactly one of the two
    /// branches, plays the spawn sound if a source and clip exist, and starts the destroy timer.
    /// </summary>
    public virtual void  Awake (){
        if (AttackOrigin == null) {
            AttackOrigin = transform;
        }
        if (AttackConstantly) {
            // The first attack waits AttackDelay seconds, then repeats every AttackRepeatInterval
            // until the object is destroyed.
            InvokeRepeating (@"Attack", AttackDelay, AttackRepeatInterval);
        }
        if (!AttackConstantly) {
            Invoke (@"Attack", AttackDelay);
        }
        if (SoundSource != null) {
            if (SpawnSound != null) {
                SoundSource.PlayOneShot (SpawnSound);
            }
        }
        if (DestroyAfterTime == true) {
            UnityEngine.Object.Destroy (gameObject, DestroyAfter);
        }
    }
    /// <summary>
    /// Restarts ConstantSound on SoundSource each frame the source is not playing, so the clip
    /// loops for the object's lifetime without the source being set to loop.
    /// </summary>
    public virtual void  Update (){
        if (ConstantSound != null) {
            if (SoundSource.isPlaying == false) {
                SoundSource.clip = ConstantSound;
                SoundSource.Play ();
            }
        }
    }
    /// <summary>
    /// Runs one attack pass: checks every collider in the sphere in turn, applies damage, force and
    /// effects to those that pass, records them when Multihit is false, then casts the optional
    /// environment ray.
    /// </summary>
    public virtual void  Attack (){
        // Only colliders on DamageLayers are returned; an empty result skips straight to the
        // environment ray.
        AllTargets = UnityEngine.Physics.OverlapSphere (AttackOrigin.position, Range, DamageLayers.value);
        {
            UnityEngine.Collider[] TargetList = AllTargets;
            for (int i = 0; i < TargetList.Length; i++){
                var T = TargetList[i];
                {
                    if (DebugShowHit == true) {
                        UnityEngine.Debug.Log (T.transform.name + @" was hit during the Damage Layers' check of " + gameObject.name + @"'s Damage Area");
                    }
                    // Targets only ever holds objects when Multihit is false, so each object is
                    // hit once per lifetime of this Damage Area; one outside the angle or behind an
                    // obstacle is checked again by later attacks. With Multihit true the list
                    // stays empty and every attack re-checks all overlaps.
                    if (Targets.Contains (T.gameObject) == false) {
                        UnityEngine.GameObject TargetObj = T.gameObject;
                        UnityEngine.Transform Target = TargetObj.transform;
                        float Distance = UnityEngine.Vector3.Distance (Target.position, AttackOrigin.position);
                        // Left unnormalized on purpose in the sense that later code uses its
                        // length: it scales the force and aims the rays at the target's centre.
                        UnityEngine.Vector3 SimDir = (Target.position - AttackOrigin.position);
                        float CalcAngle = (Angle / 2);
                        // Vector3.Angle returns 0 to 180 degrees, so the cone is symmetric around
                        // forward and is compared with half of Angle.
                        float Angler = UnityEngine.Vector3.Angle (SimDir, AttackOrigin.forward);
                        UnityEngine.RaycastHit SimCheck = default(UnityEngine.RaycastHit);
                        UnityEngine.Ray SimRay = new UnityEngine.Ray (AttackOrigin.position, SimDir);
                        // Records where the ray from the origin meets this target's own collider;
                        // that point is where hit sounds are played later.
                        TargetObj.collider.Raycast (SimRay, out SimCheck, UnityEngine.Mathf.Infinity);
                        if (PerformObstacleCheck == true) {
                            UnityEngine.RaycastHit SimCheck2 = default(UnityEngine.RaycastHit);
                            // Casts toward the target's centre on ObstacleCheckLayers; if nothing
                            // is hit the target is kept, so the target's own layer must be in
                            // these layers for an obstacle in front to be detected.
                            if (UnityEngine.Physics.Raycast (AttackOrigin.position, SimDir, out SimCheck2, UnityEngine.Mathf.Infinity, ObstacleCheckLayers.value) == true) {
                                if (DebugShowHit == true) {
                                    UnityEngine.Debug.Log (@"During the Obstacle Check of " + gameObject.name + @", an object called " + SimCheck2.transform.name + @" was the first thing on this Damage Area's way.");
                                }
                                // Any different first object blocks the hit: TargetObj becomes
                                // null, and both branches and the Targets record below skip it.
                                if (SimCheck2.transform.gameObject != TargetObj.gameObject) {
                                    TargetObj = null;
                                }
                            }
                        }
                        // Target branch: passes only when the target is inside the cone, not
                        // blocked, and tagged with TargetTag.
                        if (Angler <= CalcAngle) {
                            if (TargetObj != null) {
                                if (TargetObj.tag == TargetTag) {
                                    DamagePack = new UnityEngine.Vector2 (Damage, DamageType);
                                    // DontRequireReceiver lets objects with no ApplyDamage method,
                                    // such as plain props, take the force and effects without an
                                    // error.
                                    TargetObj.SendMessage (@"ApplyDamage", DamagePack, UnityEngine.SendMessageOptions.DontRequireReceiver);
                                    if (DebugShowHit == true) {
                                        UnityEngine.Debug.Log (Damage + @" Damage points of type " + DamageType + @" were sent to the object " + TargetObj.gameObject.name + @" after all checks. It was " + Angler + @" degrees away from " + gameObject.name + @" Z axis (blue, front).");
                                    }
                                    if (AppliesForce == true) {
                                        if (TargetObj.rigidbody != null) {
                                            // Impulse applies the whole push at once; a negative
                                            // Force turns the direction around and pulls the
                                            // object toward the origin.
                                            TargetObj.rigidbody.AddForce ((SimDir * Force), UnityEngine.ForceMode.Impulse);
                                        }
                                    }
                                    if (Blood != null) {
                                        UnityEngine.GameObject obj;
                                        UnityEngine.Ray SimRayB = new UnityEngine.Ray (AttackOrigin.position, SimDir);
                                        UnityEngine.RaycastHit SimShit = default(UnityEngine.RaycastHit);
                                        // Casts again against the target's collider to find the
                                        // surface point where the blood effect appears.
                                        TargetObj.collider.Raycast (SimRayB, out SimShit, UnityEngine.Mathf.Infinity);
                                        obj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate (Blood, SimShit.point, transform.rotation);
                                        // Turns the spawned effect to face this Damage Area, so it
                                        // points back toward where the hit came from.
                                        obj.transform.LookAt (transform);
                                    }
                                    if (HasTargetHitSounds == true) {
                                        // The index picks one of the five slots below; an empty
                                        // slot at the picked index means no sound for this hit.
                                        int Sound = UnityEngine.Random.Range (0, MaxTargetHitSounds);
                                        if (Sound == 0) {
                                            if (TargetHitSound1 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (TargetHitSound1, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 1) {
                                            if (TargetHitSound2 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (TargetHitSound2, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 2) {
                                            if (TargetHitSound3 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (TargetHitSound3, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 3) {
                                            if (TargetHitSound4 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (TargetHitSound4, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 4) {
                                            if (TargetHitSound5 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (TargetHitSound5, SimCheck.point);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Other branch: same cone and obstacle rules, but for objects without
                        // TargetTag, using MissSparks and environment sounds instead.
                        if (Angler <= CalcAngle) {
                            if (TargetObj != null) {
                                if (TargetObj.tag != TargetTag) {
                                    DamagePack = new UnityEngine.Vector2 (Damage, DamageType);
                                    TargetObj.SendMessage (@"ApplyDamage", DamagePack, UnityEngine.SendMessageOptions.DontRequireReceiver);
                                    if (DebugShowHit == true) {
                                        UnityEngine.Debug.Log (Damage + @" Damage points of type " + DamageType + @" were sent to the object " + TargetObj.gameObject.name + @" after all checks. It was " + Angler + @" degrees away from " + gameObject.name + @" Z axis (blue, front).");
                                    }
                                    if (AppliesForce == true) {
                                        if (TargetObj.rigidbody != null) {
                                            TargetObj.rigidbody.AddForce ((SimDir * Force), UnityEngine.ForceMode.Impulse);
                                        }
                                    }
                                    if (MissSparks != null) {
                                        UnityEngine.GameObject obj;
                                        UnityEngine.Ray SimRayB = new UnityEngine.Ray (AttackOrigin.position, SimDir);
                                        UnityEngine.RaycastHit SimShit = default(UnityEngine.RaycastHit);
                                        // Surface point on this object's collider along the same
                                        // line, so sparks appear where the line to its centre
                                        // meets it.
                                        TargetObj.collider.Raycast (SimRayB, out SimShit, UnityEngine.Mathf.Infinity);
                                        obj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate (MissSparks, SimShit.point, transform.rotation);
                                        obj.transform.LookAt (transform);
                                    }
                                    if (HasEviromentHitSounds == true) {
                                        // Same random slot pick as the target sounds, using the
                                        // environment clips and MaxEnviromentHitSounds.
                                        int Sound = UnityEngine.Random.Range (0, MaxEnviromentHitSounds);
                                        if (Sound == 0) {
                                            if (EnviromentHitSound1 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound1, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 1) {
                                            if (EnviromentHitSound2 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound2, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 2) {
                                            if (EnviromentHitSound3 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound3, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 3) {
                                            if (EnviromentHitSound4 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound4, SimCheck.point);
                                            }
                                        }
                                        if (Sound == 4) {
                                            if (EnviromentHitSound5 != null) {
                                                UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound5, SimCheck.point);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Recorded only after the hit went through, so an object that failed the
                        // angle or obstacle test can still be hit by a later repeat.
                        if (Multihit == false && Angler <= CalcAngle && TargetObj != null) {
                            Targets.Add (T.gameObject);
                        }
                    }
                }
            }
        }
        if (Multihit == true) {
            Targets.Clear ();
        }
        System.Array.Clear (AllTargets, 0, 0);
        // Runs after the overlap pass and apart from it: it needs no damage layer or tag and sends
        // no damage or force.
        if (SimulateEnviromentHit == true) {
            UnityEngine.GameObject obj;
            UnityEngine.RaycastHit ray = default(UnityEngine.RaycastHit);
            // Straight ahead from the origin, limited to Range, on SimEnviroment only; a miss
            // spawns nothing and plays nothing.
            if (UnityEngine.Physics.Raycast (AttackOrigin.position, AttackOrigin.forward, out ray, Range, SimEnviroment.value) == true) {
                if (MissSparks != null) {
                    // Sparks sit at the ray's hit point and are turned to face this Damage Area,
                    // like the per-target effects.
                    obj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate (MissSparks, ray.point, transform.rotation);
                    obj.transform.LookAt (transform);
                }
                if (HasEviromentHitSounds == true) {
                    // A new random pick for this ray, apart from any sounds already played for
                    // hits in the overlap pass.
                    int MSound = UnityEngine.Random.Range (0, MaxEnviromentHitSounds);
                    if (MSound == 0) {
                        if (EnviromentHitSound1 != null) {
                            UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound1, ray.point);
                        }
                    }
                    if (MSound == 1) {
                        if (EnviromentHitSound2 != null) {
                            UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound2, ray.point);
                        }
                    }
                    if (MSound == 2) {
                        if (EnviromentHitSound3 != null) {
                            UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound3, ray.point);
                        }
                    }
                    if (MSound == 3) {
                        if (EnviromentHitSound4 != null) {
                            UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound4, ray.point);
                        }
                    }
                    if (MSound == 4) {
                        if (EnviromentHitSound5 != null) {
                            UnityEngine.AudioSource.PlayClipAtPoint (EnviromentHitSound5, ray.point);
                        }
                    }
                }
            }
        }
    }
    public virtual void  Main (){
    }
}
