/*
 * Drives a stationary enemy soldier that turns to face the player and fires without walking.
 * Update acts only while the player is within zombieActivationDistance and otherwise freezes the
 * body. By distance to the player it picks one of three modes: a one-time reload that freezes the
 * body with gravity off, turning in place, or freezing and shooting through Attack. Attack drains
 * the shared GamePlay health while the ray reaches the player, and Invoke timers call back for
 * flashes, sounds and the end of the reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Pathfinding.RVO;
using Pathfinding.Serialization.JsonFx;
public class MarineTroopontower : MonoBehaviour {

	public GameObject flame;
	public Transform flamePos;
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
	public float localSpeed = 5;
	
	public  Transform model;
	private Transform _me;
	public  Transform zombieForDist;
	public  Transform playerForDist;
	private float tempspeed;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	public static bool isZombieHitPlayer = false;
	public static bool isDrawBloodTexture = false;
	public bool isEnemyHitDown = false;
	/// <summary>
	/// Set when the reload starts and not cleared here, so the reload runs at most once.
	/// </summary>
	private bool isEnemyReloadComplete = false;
	private float time;
	private float alpha;
	// Use this for initialization
	void  Start (){
		agent = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		player = GameObject.Find ("Player").transform;
		playerForDist = GameObject.Find ("Player").transform;
		tempspeed = localSpeed;
		if (!_me) // if my transform has not been cached
			// cache it to save the `.transform` call later 
			_me = transform;
		model.animation [moveAnim.name].wrapMode = WrapMode.Loop;	
		model.animation.Stop (attackAnim.name);
		model.animation [attackAnim.name].wrapMode = WrapMode.Loop;	
		model.animation [idleAnim.name].wrapMode = WrapMode.Once;	
	}
	void Spark(){
		GameObject tempFlash;
		tempFlash = Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation) as GameObject; 
		Destroy(tempFlash, 0.06f);
	}
void Update ()
{

    if (Vector3.Distance(playerForDist.position, zombieForDist.position) <= zombieActivationDistance)
    {
		Debug.Log("Distance is less than activation distance");
		// With reloadDistance and attackDist both 5 by default, this branch wins on the first
		// close approach. ReloadAnimStop reopens the other branches 2 seconds later.
		if (Vector3.Distance (_me.position, player.position) <= reloadDistance && !isEnemyHitDown && !isEnemyReloadComplete) {
			isEnemyHitDown = true;				
			model.animation.Stop(StandToSquadAnim.name);				
			model.animation.Stop(attackAnim.name);
			model.animation[ReloadAnim.name].wrapMode = WrapMode.Once;
			model.animation [ReloadAnim.name].layer = 6;
			animation.Play (ReloadAnim.name);
			Invoke ("ReloadAnimStop", 2f);
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			rigidbody.useGravity = false;
			isEnemyReloadComplete = true;
		} else if (Vector3.Distance (_me.position, player.position) > attackDist && !isEnemyHitDown) {
			rigidbody.useGravity = true;
			localSpeed = tempspeed;
			rigidbody.constraints = RigidbodyConstraints.None;
			isZombieHitPlayer = false;
			_me.rotation = Quaternion.Slerp (_me.rotation, Quaternion.LookRotation (player.position - _me.position), Time.deltaTime * 9);
			_me.eulerAngles = new Vector3 (0, _me.eulerAngles.y, 0);
			
						// Footsteps are scheduled once per stretch out of range; Attack clears
						// isZombieRun.
						if(!isZombieRun){
		
					isZombieRun = true;
					Invoke ("ZombieRun", 2f);

			}
		} else if (Vector3.Distance (_me.position, player.position) <= attackDist && !isEnemyHitDown) {
			localSpeed = 0;
			// Restarted every frame in range, so each frame requests the crossfade again and
			// queues another Spark.
			StartCoroutine (AttackAnimation());
			Attack ();
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		} else {
			// Reached only during the reload; layer -1 keeps the attack clip under the reload on
			// layer 6.
			model.animation [attackAnim.name].layer = -1;
			localSpeed = tempspeed;
		}
	} else {
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
}
	void Attack(){
		_me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
		_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
		model.GetComponent<CapsuleCollider>().direction = 1;	
		model.GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0.14f);
		isZombieRun = false;
		// Shoots only while the attack clip plays. Each frame here also queues a Spark 0.5 seconds
		// out.
		if(model.animation.IsPlaying(attackAnim.name))
		{
			Invoke ("Spark",0.5f);
			
			Vector3 direVector=(player.transform.position - transform.position);
			RaycastHit hit;
			int i=UnityEngine.Random.Range(0,5);
			
			
			// Cast from the pivot toward the player, with no distance limit.
			if (Physics.Raycast(transform.position, direVector, out hit))
			{

						if(hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
								 {
									print(hit.collider.tag);
									isDrawBloodTexture = true;
									// 27 a second, which is 0.9 a frame at 30 frames a second.
									agent.playerHealth -= 27f * Time.deltaTime;
								}

						// Happens on about one frame in five, whatever the ray hit. The guard
						// keeps a single SoliderHitPlayer pending, 1.3 seconds out.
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
	/// Crossfades to the attack clip and queues a flash 0.5 seconds later.
	/// </summary>
	IEnumerator AttackAnimation(){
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
	/// <summary>
	/// isEnemyReloadComplete stays true, so the next Update in range falls to the turn or attack
	/// branch.
	/// </summary>
	void ReloadAnimStop(){
		isEnemyHitDown = false;		
		model.animation.Stop (ReloadAnim.name);
	}
  	/// <summary>
  	/// Plays the clip from a temporary object and again on this enemy's own source at volume scale
  	/// 2. Clearing isZombieHit allows the next SoliderHitPlayer to be scheduled.
  	/// </summary>
  	void PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("One shot audio");
		
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play();
  	  	audio.PlayOneShot (clip, 2f);
	    Destroy(go, clip.length);
		isZombieHit = false;
	}


}
