/*
 * Drives an enemy soldier that runs to a fixed destPoint and, once there, holds still and fires at
 * the player. Update stops everything while one of four dying clips plays on this object.
 * Otherwise, with the player inside zombieActivationDistance, it runs toward destPoint unless a
 * hit or fall clip is playing, or freezes and calls Attack once within attackDist of it. Attack
 * drains player health on the shared GamePlay object while the ray reaches the player, and timers
 * call back for flashes and sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Pathfinding.RVO;
using Pathfinding.Serialization.JsonFx;
public class MarineTroopHitDownToRun : MonoBehaviour {

	public GamePlay agent;
	public Transform player;
	public float attackDist = 5f;
	public float reloadDistance = 5f;
	public AnimationClip ReloadAnim;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip StandToSquadAnim;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;

	public int zombieActivationDistance = 30;
	private float localSpeed = 5;
	private float damage = 0.5f;
	public  bool isDrawBloodTexture = false;
	public  Transform model;
	private Transform _me;
	public  Transform zombieForDist;
	/// <summary>
	/// Start does not set this, so it must be assigned before the first Update.
	/// </summary>
	public  Transform playerForDist;
	private float tempspeed;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	public static bool isZombieHitPlayer = false;
	/// <summary>
	/// Static, so every enemy of this class shares one value, and ReloadAnimStop on any of them
	/// clears it for all.
	/// </summary>
	public static bool isEnemyHitDown = false;
	private bool isEnemyReloadComplete = false;
	public Transform destPoint;
	private float time;
	private float alpha;
	
	public GameObject flame;
	public Transform flamePos;
	// Use this for initialization
	void  Start (){
		agent = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		player = GameObject.Find ("Player").transform;
		tempspeed = localSpeed;

		if (!_me) // if my transform has not been cached
			// cache it to save the `.transform` call later 
			_me = transform;
		model.animation [moveAnim.name].wrapMode = WrapMode.Loop;	
		model.animation.Stop (attackAnim.name);
		model.animation [StandToSquadAnim.name].wrapMode = WrapMode.Once;	
		model.animation [attackAnim.name].wrapMode = WrapMode.Loop;	
		model.animation [idleAnim.name].wrapMode = WrapMode.Once;	
	}
	/// <summary>
	/// Shows the muzzle flash at flamePos for 0.06 seconds; it is reached through Invoke.
	/// </summary>
	void Spark(){
		GameObject tempFlash;
		tempFlash = Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation) as GameObject; 
		Destroy(tempFlash, 0.06f);
	}
void Update ()
{

    // The dying clips are checked on this object's own Animation, while the stops act on model.
    // The body is frozen and nothing else runs this frame.
    if (animation.IsPlaying("Dying_squat")
            || animation.IsPlaying("Dying_on_back")
            || animation.IsPlaying("Dying_on_belt")
            || animation.IsPlaying("MG_Die_on_belt"))
    {
        model.animation.Stop(attackAnim.name);
        model.animation.Stop(StandToSquadAnim.name);
        model.animation.Stop(moveAnim.name);
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        return;
    }

        // Activation is measured between playerForDist and zombieForDist, but the branches below
        // use this object's distance to destPoint, not to the player.
        if (Vector3.Distance(playerForDist.position, zombieForDist.position) <= zombieActivationDistance)
        {
           
            print(" <= zombieActivationDistance"); 
            
            if (Vector3.Distance(_me.position, destPoint.position) > attackDist && !isEnemyHitDown)
            {
				print ("> attackDist");
				// Gravity is switched on before the hit and fall check, so it holds even on frames
				// when the run is skipped.
				rigidbody.useGravity = true;
				// While hit1, fallBack or fallToFace plays on model, the enemy neither turns nor
				// moves.
				if(! model.transform.animation.IsPlaying("hit1")&&! model.transform.animation.IsPlaying("fallBack")&&! model.transform.animation.IsPlaying("fallToFace") ){

                    model.animation.Stop(attackAnim.name);
                    localSpeed = tempspeed;
                    // Clearing the constraints lets MovePosition carry the body; the attack branch
                    // freezes them again.
                    rigidbody.constraints = RigidbodyConstraints.None;
                    isZombieHitPlayer = false;
                    _me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(destPoint.position - _me.position), Time.deltaTime * 9);
                    _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
                    Vector3 dirV = _me.TransformDirection(0, 0, localSpeed);
                    rigidbody.MovePosition(rigidbody.position + dirV * Time.deltaTime);

                    model.animation.Play(moveAnim.name);
				
                    // Footsteps are scheduled once per run; Attack clears isZombieRun.
                    if (!isZombieRun)
                    {
                        isZombieRun = true;
                        Invoke("ZombieRun", 2f);
                    }
				}
            }
        else if (Vector3.Distance(_me.position, destPoint.position) <= attackDist)
        {
            localSpeed = 0;
            Attack();
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            // Reached only while isEnemyHitDown holds beyond attackDist; layer -1 puts the attack
            // clip below the others.
            model.animation[attackAnim.name].layer = -1;
            localSpeed = tempspeed;
        }
    }
    else
    {
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }
}

	void Attack(){
		_me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
		_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
		Vector3 dirV = _me.TransformDirection(0, 0, localSpeed);
		rigidbody.MovePosition(rigidbody.position + dirV * Time.deltaTime);
		model.GetComponent<CapsuleCollider>().direction = 1;	
		model.GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0.14f);
		// StopAll ends the move clip, and the attack clip that was just played normally makes the
		// IsPlaying check pass.
		model.animation.Play(attackAnim.name,PlayMode.StopAll);
		isZombieRun = false;
		if(model.animation.IsPlaying(attackAnim.name))
		{
			
			// Each frame in this mode queues another Spark 0.5 seconds out.
			Invoke ("Spark",0.5f);
			Vector3 direVector=(player.transform.position - transform.position);
			RaycastHit hit;
			int i=UnityEngine.Random.Range(0,5);			
			// Cast from 0.2 units above the pivot toward the player, with no distance limit.
			if (Physics.Raycast(transform.position+ new Vector3(0, 0.2f, 0), direVector, out hit))
			{
				if(hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
				{
					// 27 health a second of sight, which is 0.9 a frame at 30 frames a second.
					agent.playerHealth -= 27f * Time.deltaTime;
				}
				// Happens on about one frame in five (i from 0 to 4). The guard keeps one
				// SoliderHitPlayer pending, 1.3 seconds out, until the next PlayAudioClip call
				// clears isZombieHit.
				if(i==0)
				{
					isZombieHitPlayer=true;
					
					
					Vector3 direction = hit.point - transform.position;
					Vector3 newDirection = Vector3.Reflect(direction, hit.normal);
					Debug.DrawLine(transform.position, hit.point, Color.red);
					Debug.DrawRay(hit.point, newDirection, Color.green);
					if (!isZombieHit)
					{
						isZombieHit = true;
						Invoke ("SoliderHitPlayer",1.3f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Crouches with StandToSquadAnim for 0.6 seconds, stops it, then crossfades to attack and
	/// queues a flash 0.5 seconds later.
	/// </summary>
	IEnumerator AttackAnimation(){
		animation.CrossFade(StandToSquadAnim.name);
		
		yield return new WaitForSeconds(0.6f);
		model.animation.Stop(StandToSquadAnim.name);
		animation.CrossFade(attackAnim.name);
		Invoke ("Spark",0.5f);
		
		yield return new WaitForSeconds(animation[attackAnim.name].length);
		
	}
	void SoliderHitPlayer(){
		PlayAudioClip (zombieAttack1, transform.position, 0.7f);
	}
	void ZombieRun(){
		PlayAudioClip (zombieFootStep, transform.position, 0.7f);
	}
	void ReloadAnimStop(){
		isEnemyHitDown = false;		
		model.animation.Stop(ReloadAnim.name);
	}
	/// <summary>
	/// Plays the clip from a temporary object with a 20-unit minimum distance and again on this
	/// enemy's own source at volume scale 2, then destroys the temporary object after the clip's
	/// length.
	/// </summary>
	void PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("One shot audio");
		
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play();
		audio.PlayOneShot(clip, 2f);
		Destroy(go, clip.length);
		isZombieHit = false;
	}
}
