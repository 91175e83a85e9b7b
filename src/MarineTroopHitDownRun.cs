/*
 * Drives one enemy soldier that chases the player and shoots at them. On pause or the player's
 * death, Update freezes the body and mutes it. Otherwise, while the player is within
 * zombieActivationDistance, it picks one of three modes by distance: a one-time reload on the
 * first close approach, running toward the player, or standing and firing through Attack. Attack
 * raycasts from the muzzle, spaces shots with a frame counter and takes 20 health per shot from
 * the shared GamePlay object. Invoke timers call back for the footstep sound and the end of the
 * reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Pathfinding.RVO;
using Pathfinding.Serialization.JsonFx;
public class MarineTroopHitDownRun : MonoBehaviour {
 
	public GameObject flame;
	public Transform flamePos;
	public GamePlay agent;
	public AudioSource music;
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

    public AudioClip[] enemyGunSound;
    public int zombieActivationDistance = 30;
	public float localSpeed = 5;
	private float damage = 0.5f;
	
	/// <summary>
	/// Counts frames of unbroken sight since the last shot. Attack fires once it beats a random
	/// threshold of 25 to 31, so starting at 25 lets the first shot come as soon as it reaches 26.
	/// </summary>
	public int counter;
    public static bool playerDamageSound=false;
	public  Transform model;
	private Transform _me;
	public  Transform zombieForDist;
	public  Transform playerForDist;
	private float tempspeed;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	public static bool isZombieHitPlayer = false;
    public static bool isDrawBloodTexture = false;
    public static bool isDrawBloodTexture1 = false;
    public bool isEnemyHitDown = false;
	/// <summary>
	/// Set when the reload starts and never cleared here, so the reload runs at most once per
	/// enemy.
	/// </summary>
	private bool isEnemyReloadComplete = false;
	private float time;
	private float alpha;
	// Use this for initialization
	void  Start (){
        counter = 25;
		agent = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		player = GameObject.Find ("Player").transform;
		playerForDist = GameObject.Find ("Player").transform;
		tempspeed = localSpeed;
		if (!_me) // if my transform has not been cached
			// cache it to save the `.transform` call later 
			_me = transform;
		model.animation [moveAnim.name].wrapMode=WrapMode.Loop;	
		model.animation.Stop (attackAnim.name);
		model.animation [attackAnim.name].wrapMode=WrapMode.Loop;	
		model.animation [idleAnim.name].wrapMode=WrapMode.Once;	
	}
 void Update ()
    {
        // Frozen and muted while paused or after the player's death, with nothing below run.
        if (GamePlay.isPause || agent.playerHealth <= 0)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            animation.Stop();
           
            music.enabled = false;
            return;
        }
        // When the player is beyond zombieActivationDistance, the enemy does nothing this frame.
        if (Vector3.Distance (playerForDist.position, zombieForDist.position) <= zombieActivationDistance) {
		// With the default reloadDistance and attackDist both 5, this branch wins the first time
		// the player comes within 5 units. The reload clip plays on layer 6, isEnemyHitDown blocks
		// the other branches, and ReloadAnimStop ends it 2 seconds later.
		if(Vector3.Distance (_me.position, player.position) <= reloadDistance && !isEnemyHitDown && !isEnemyReloadComplete){
				isEnemyHitDown = true;
				model.animation.Stop(StandToSquadAnim.name);				
				model.animation.Stop(attackAnim.name);
				model.animation[ReloadAnim.name].wrapMode=WrapMode.Once;	
				model.animation[ReloadAnim.name].layer = 6;
				animation.Play(ReloadAnim.name);
				Invoke("ReloadAnimStop",2f);
				isEnemyReloadComplete = true;
		}
            else if (Vector3.Distance(_me.position, player.position) > attackDist && !isEnemyHitDown)
            {

                // Turns toward the player with a slerp factor of 9 times the frame time and keeps
                // only the yaw so the body stays upright. It then moves forward localSpeed units a
                // second through the rigidbody.
                localSpeed = tempspeed;
                isZombieHitPlayer = false;
                _me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
                _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
                Vector3 dirV = _me.TransformDirection(0, 0, localSpeed);
                rigidbody.MovePosition(rigidbody.position + dirV * Time.deltaTime);
                 // Schedules the footstep sound once per run; Attack clears isZombieRun so the
                 // next run schedules another.
                 if(!isZombieRun){
					isZombieRun = true;
					Invoke ("ZombieRun",2f);
				}
			}
		else if(Vector3.Distance (_me.position, player.position) <= attackDist && !isEnemyHitDown){
				// A speed of 0 makes Attack's forward move zero. The coroutine is restarted every
				// frame in range.
				localSpeed = 0;
				StartCoroutine(AttackAnimation());
				Attack ();
			} 
			else{
				// This branch is reached only while isEnemyHitDown holds during the reload; layer
				// -1 keeps the attack clip under the reload on layer 6.
				model.animation[attackAnim.name].layer = -1;
				localSpeed = tempspeed;
			}
		}
	}
	void Attack(){
        _me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9);
        _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
        Vector3 dirV = _me.TransformDirection(0, 0, localSpeed);
        rigidbody.MovePosition(rigidbody.position + dirV * Time.deltaTime);
		// Stands the capsule along the Y axis (direction 1) with its center raised 1 unit.
		model.GetComponent<CapsuleCollider>().direction = 1;	
        model.GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0.14f);
        isZombieRun = false;
        if (model.animation.IsPlaying(attackAnim.name))
        {
            isDrawBloodTexture = true;
            Vector3 direVector = player.transform.position - flamePos.position;
            RaycastHit hit;
            // i runs from 0 to 4, so the effect below fires on about one frame in five, whatever
            // the ray hit.
            int i = UnityEngine.Random.Range(0, 5);
            if (Physics.Raycast(flamePos.position, direVector, out hit, 100))
            {
                if (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
                {
                    // The threshold is drawn anew each frame from 25 to 31. After a shot, counter
                    // restarts at 1, so the next shot becomes possible at 26 and certain at 32.
                    if (counter > UnityEngine.Random.Range(25, 32) && agent.playerHealth>0)
                    {
                        GameObject tempFlash;
                        tempFlash = Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation) as GameObject;
                        Destroy(tempFlash, 0.1f);
                       
                        audio.PlayOneShot(enemyGunSound[UnityEngine.Random.Range(0, enemyGunSound.Length)]);
                        isDrawBloodTexture1 = true;
                        if(!GamePlay.isPause)
                            agent.playerHealth -= 20;
                        playerDamageSound = true;
                        counter = 0;

                    }

                    counter++;
                     if (agent.playerHealth < 200)
                    {
                        isDrawBloodTexture1 = true;
                    }
                }
                else
                {
                    // A blocked ray resets the count, so the delay starts over once the player is
                    // back in sight.
                    counter = 0;
                }
                if (i == 0)
                {
                    isZombieHitPlayer = true;
                    Vector3 direction = hit.point - transform.position;
                    Vector3 newDirection = Vector3.Reflect(direction, hit.normal);
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    Debug.DrawRay(hit.point, newDirection, Color.green);

					if (!isZombieHit)
					{
						isZombieHit = true;
					}
				}
			}
		}
        isDrawBloodTexture = false;
	}

	IEnumerator AttackAnimation(){
		animation.CrossFade(attackAnim.name);
		yield return new WaitForSeconds(animation[attackAnim.name].length);
	}
    void SoliderHitPlayer()
    {

        PlayAudioClip(zombieAttack1, transform.position, 0.7f);
	}
	void ZombieRun()
	{
		PlayAudioClip(zombieFootStep, transform.position, 0.7f);
	}

	/// <summary>
	/// Frees Update's run and attack branches; isEnemyReloadComplete stays true, so the reload does
	/// not repeat.
	/// </summary>
	void ReloadAnimStop(){
		isEnemyHitDown = false;		
		model.animation.Stop(ReloadAnim.name);
	}
	/// <summary>
	/// Plays the clip from a temporary object with a 20-unit minimum distance and also on this
	/// enemy's own source at volume scale 2. The temporary object is destroyed when the clip ends.
	/// Clearing isZombieHit lets the next one-in-five hit raise it again.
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
