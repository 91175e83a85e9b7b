/*
 * Runs one timed level's HUD and end-of-level flow through Unity's immediate-mode GUI. Start
 * resets flags and the countdown, and finds the radar, destination-check and gun objects in the
 * scene. OnGUI then draws, on each pass, the help screen until a key is pressed, the in-game HUD,
 * the pause dialog, and the game-over panel once playerHealth reaches zero. Update turns an
 * expired countdown into zero health, so running out of time takes the same path as dying.
 * Progress is kept in PlayerPrefs, and static flags share pause and radar state with other
 * scripts.
 */
using System.Collections;
using UnityEngine;

public class GamePlay : MonoBehaviour  {

	public Texture blood;
	public AudioSource music;
	public Texture PistolImage;
	public GameObject Gun;
	public GameObject pistol;
	public static bool isGameOver = true;
	public static bool isGamePaused;
	public Texture Ammo;
	/// <summary>
	/// Stays true until the cleared panel first draws, so LevelClear is written once per scene
	/// load.
	/// </summary>
	private bool levelComplete = true;
	public AudioClip GameOverShout;
	public AudioClip playerDamage;
	public bool ShoutStatus;
	/// <summary>
	/// Controls the low-health "Use Health" prompt; within this file it is only ever set to false,
	/// by falseIt.
	/// </summary>
	private bool takehealthbox = true;
	public float gameScore;
	public float gameBestScore;

	/// <summary>
	/// Kill count for this run, reset in Start; it feeds the KILLS label, the bonus tiers and the
	/// persisted totals.
	/// </summary>
	public static int score;
	public int killedAll;
	public int bestScore;
	public static bool isPause;
	public static bool isHideCrossOver;
	public GUISkin guiSkin;
	public Texture texPause;
	public Texture clockBG;
	public Texture clockFGred;
	
	public Texture Strip;
	public Texture BoxScore;
	public Texture TimeBox;
	public Texture clockFG;
	public Texture gameOverFailedTexture;
	public Texture gameOverClearedTexture;
	public Texture gamePause;
	public Texture shootTex;
	public static bool isSnipper;
	int timeReload = 0;
	
	/// <summary>
	/// Makes the GameOver PlayerPrefs flag and its log line happen once per run.
	/// </summary>
	public bool isDeathAds;
	
	public static bool isReadarShow;
	public static bool isTextureFireZoom;
	float clockFGMaxWidth;
	float currentHealth;
	float btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight, newBarWidth;
	public static bool levelClearEscPressed;
	
	/// <summary>
	/// 1000 means full health; the bar, the percent label and the red threshold of 200 are all
	/// scaled to it.
	/// </summary>
	public float playerHealth =  1000;
	public static bool help;
	
	/// <summary>
	/// These are read once, when the component is constructed. Rects built from SW and SH keep the
	/// size the screen had then, while rects built from Screen.width use the current size.
	/// </summary>
	float SW = Screen.width;
	float SH = Screen.height;
	
	public FPSController fpsController;
	public FPSInputController fpsInputController;
	public GunHanddle gunHandle;
	private GunHanddle gunHanddle;
	public static bool isRedarShowing;
	 
	public bool pause_Ad;
	
	public Texture description;
	/// <summary>
	/// Holds the absolute Time.time at which the countdown ends, not the seconds left.
	/// </summary>
	public float timeRemaining; 
	public float initialTime; 
	/// <summary>
	/// Holds the start time until game over, when it is replaced by the elapsed seconds.
	/// </summary>
	public float timeConsumed;
	public int timeleft;
	
	public RadarSystem REnable;
	public CheckDestinationPoints CheckE;
	public Gun GEnable;
	
	/// <summary>
	/// True until the first game-over pass, so the score bookkeeping runs only once.
	/// </summary>
	public bool gameover;
	/// <summary>
	/// Counts successful weapon switches; only its parity is used, with odd meaning Gun and even
	/// meaning pistol.
	/// </summary>
	private int index;
	public float Sensitivity;
	
	void Awake()
	{
			// for music management 
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			// Any value other than "False", including a missing key, leaves music on.
			music.enabled = false; 
		}
		else 
		{
			music.enabled = true; 
		}
		
			// for sound management 
		if (PlayerPrefs.GetString("SoundOn") == "False")
		{
			AudioListener.volume = 0;
			
		}
		else
		{
			// Writes "True" back so a missing key becomes explicit.
			PlayerPrefs.SetString("SoundOn", "True");
			AudioListener.volume = 1;
			
		}
	} 

    void Update()
   {
		// pause_Ad is raised by DrawGamePlayGUI; Update turns it into a single write of Pause=1.
		if(pause_Ad)
		{
			PlayerPrefs.SetInt("Pause", 1);
			pause_Ad = false;
		}
		// While help is showing, the countdown cannot kill. Time.time is scaled time and stops
		// while timeScale is 0, so pauses do not use up the timer. For example, with initialTime
		// 120 and help dismissed at 5, health drops to 0 at 125.
		if (!help && timeRemaining - Time.time <= 0)
		{
			playerHealth = 0;
		}
		 
		 
		if(isPause == true)
		{
			// The cursor is visible only while paused.
			Screen.showCursor = true;
		}
		else 
		{
			Screen.showCursor = false;
		}
		
  } 
	
	void Start () 
	{
		// Resets the cross-scene flags, because a reload keeps their old values.
		PlayerPrefs.SetInt("Pause", 0);
		PlayerPrefs.SetInt("GameOver", 0);
		PlayerPrefs.SetInt("LevelClear", 0);
		
		Screen.showCursor = false;
		 
		//Initialize variables
		gameover = true;
		ShoutStatus = true;
		isDeathAds = true;
		
		
		// Provisional; it is set again when help is dismissed, so the countdown really starts from
		// that moment.
		timeRemaining = Time.time + initialTime;
		
		// `as` yields null if the scene lacks one of these, and the enable lines below would then
		// throw NullReferenceException.
		REnable = FindObjectOfType(typeof(RadarSystem)) as RadarSystem;
		CheckE = FindObjectOfType(typeof(CheckDestinationPoints)) as CheckDestinationPoints;
		GEnable = FindObjectOfType(typeof(Gun)) as Gun;
		
		CheckE.enabled = true;
		// The radar stays off until help is dismissed.
		REnable.enabled = false;
		
		// timeScale is global and survives scene loads, so a reload after pause or game over would
		// otherwise start frozen.
		Time.timeScale = 1;
		 
		help = true;
		isRedarShowing = false;
		levelClearEscPressed = false;
		score = 0;
		gameScore = 0;
		loadResources();
		playerHealth =  1000;
		loadResources();
		// Used only for the full-health case of the bar ratio, where 100/100 gives the full width.
		currentHealth = 100;
		btnHealthWidth = SH *0.5f ;
		btnHealthHeight =SH * 0.1f ;
		btnHealthX = SW *0.122f ;
		btnHealthY = SH *0 ;
		isPause = false;
		gunHanddle = GetComponent<GunHanddle> ();
	}
	
	void loadResources()
	{
	}
	
	void delayIt()
	{
		// Runs 0.3 s after the blood overlay draws. Each OnGUI pass with the flag set queues
		// another call, and each call only clears the flag.
		MarineTroopHitDownRun.isDrawBloodTexture1 = false;
	}
	
	
	void delayItfirst()
	{
	}
	
	void OnGUI()
	{
		
		
		GUI.skin = guiSkin; 
		// Font sizes follow the screen width using integer math; at a width of 1000, style 1 gets
		// 1000*15/500 = 30.
		guiSkin.customStyles[1].fontSize = Screen.width * 15/500;
		guiSkin.customStyles[2].fontSize = Screen.width * 13/500;
		guiSkin.customStyles[3].fontSize = Screen.width * 14/500;
		guiSkin.customStyles[7].fontSize = Screen.width * 10/500;
		guiSkin.customStyles[8].fontSize = Screen.width * 11/500;
		guiSkin.customStyles[9].fontSize = Screen.width * 26/500;
		guiSkin.customStyles[9].fontSize = Screen.width * 23/500;
		
		if(help)
		{
			pistol.SetActive(false);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.9f), description);
			
			GUI.Label(new Rect(SW * 0.08f , SH * 0.55f , SW * 0.1f , SH * 0.1f ), "CAUTIONS", guiSkin.customStyles[9]);
			// Any key ends help, turns on the radar and restarts both the countdown and the
			// elapsed-time origin.
			if(Input.anyKey)
			{
				help = false;
				REnable.enabled = true;
				timeRemaining = Time.time + initialTime;
				timeConsumed = Time.time;
			}
		}
		
		if (MarineTroopHitDownRun.isDrawBloodTexture1)
		{
			GUI.DrawTexture (new Rect (0 ,0, Screen.width, Screen.height), blood);
			Invoke("delayIt", 0.3f);
		}
		
		if (isPause == false && playerHealth > 0){   
		    GUI.depth = 0;
			if(!help)
			{
				DrawGamePlayGUI();
			}
	    }
		
		if (isPause == true && playerHealth > 0) 
		{
			DrawPauseDialog();
		}
		
		
		///Health Bar
		if (playerHealth > 0) {
			// At exactly 1000 the width is 100/100 of the bar. Otherwise it is health/1000, so 600
			// gives 0.6 of btnHealthWidth.
			if(playerHealth == 1000) {
				newBarWidth = currentHealth / 100 * btnHealthWidth;
			}
			else
			{
				currentHealth = playerHealth;
				newBarWidth = currentHealth / 1000 * btnHealthWidth;
			}
			
		
			if(!help && !isPause)
			{
				GUI.DrawTexture (new Rect(0, SH * 0.45f, Screen.width * 0.14f, Screen.height * 0.14f), CheckE.healthbox); 
				GUI.DrawTexture (new Rect(0, SH * 0.3f, Screen.width * 0.14f, Screen.height * 0.14f), Ammo); 
				GUI.Label (new Rect (SW * 0.0829f, SH * 0.494f , SW *0.1f , SH * 0.1f ), "" + CheckE.healthCounter, guiSkin.customStyles[1]);
				
				GUI.DrawTexture (new Rect(0, SH * 0.11f, Screen.width * 0.25f, Screen.height * 0.19f), PistolImage);
				
				if(GUI.Button(new Rect(0, SH * 0.11f, Screen.width * 0.25f, Screen.height * 0.19f), "", guiSkin.customStyles[1])) {
					
					// Switching is refused only when the clip is empty and spare ammo packs
					// remain.
					if(GEnable.Clip > 0 || GEnable.AmmoPack <= 0){
						gunHandle.SwitchGun();
						index++;
					}
					
					// Re-queried after the click so the labels read whichever Gun is found after
					// the switch.
					GEnable = FindObjectOfType(typeof(Gun)) as Gun;
				}
				
				
					
				// Both branches show the same labels. Rounds always gets a leading "0", and Clip
				// is padded to two digits below 10, so 7 shows as "07".
				if(index % 2==1)
				{
					
					pistol.SetActive(false);
					Gun.SetActive(true);
					GUI.Label (new Rect (SW * 0.084f, SH * 0.328f , SW *0.1f , SH * 0.1f ), "0"+ GEnable.Rounds, guiSkin.customStyles[2]);
					if(GEnable.Clip < 10){
						GUI.Label (new Rect (SW * 0.084f, SH * 0.368f , SW *0.1f , SH * 0.1f ), "0"+ GEnable.Clip, guiSkin.customStyles[2]);
					} else
					{
						GUI.Label (new Rect (SW * 0.084f, SH * 0.368f , SW *0.1f , SH * 0.1f ), "" + GEnable.Clip, guiSkin.customStyles[2]);
					}
				}
				else
				{
					Gun.SetActive(false);
					pistol.SetActive(true);
					GUI.Label (new Rect (SW * 0.084f, SH * 0.328f , SW *0.1f , SH * 0.1f ), "0"+ GEnable.Rounds, guiSkin.customStyles[2]);
					if(GEnable.Clip < 10){
						GUI.Label (new Rect (SW * 0.084f, SH * 0.368f , SW *0.1f , SH * 0.1f ), "0"+ GEnable.Clip, guiSkin.customStyles[2]);
					} else
					{
						GUI.Label (new Rect (SW * 0.084f, SH * 0.368f , SW *0.1f , SH * 0.1f ), "" + GEnable.Clip, guiSkin.customStyles[2]);
					}
					
				}
				
				GUI.DrawTexture (new Rect (SW *0.4165f ,SH * 0f,Screen.width * 0.6f , Screen.height * 0.1f), Strip);
				GUI.DrawTexture (new Rect (SW *0.5f ,SH * 0.01f,Screen.width * 0.07f , Screen.height * 0.08f), BoxScore);
				GUI.Label (new Rect (SW * 0.43f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "KILLS", guiSkin.customStyles[3]);
				
				GUI.DrawTexture (new Rect (SW *0.67f ,SH * 0.01f,Screen.width * 0.07f , Screen.height * 0.08f), BoxScore);
				GUI.Label (new Rect (SW * 0.61f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "BEST", guiSkin.customStyles[3]);
				
				
				// Pads to three digits: 7 shows as "007" and 42 as "042".
				if (score < 10)
				{
					GUI.Label (new Rect (SW *0.515f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00" + score, guiSkin.customStyles[2]);
				}
				else if (score < 100)
				{
					GUI.Label (new Rect (SW *0.515f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "0" + score, guiSkin.customStyles[2]);
				}
				else
				{
					GUI.Label (new Rect (SW *0.515f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "" + score, guiSkin.customStyles[2]);
				}
				
				// GetInt returns 0 when the key is missing, so a first run shows "000".
				if (PlayerPrefs.GetInt("bestscore") < 10)
				{
					GUI.Label (new Rect (SW *0.685f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00" + PlayerPrefs.GetInt("bestscore"), guiSkin.customStyles[2]);
				}
				else if (PlayerPrefs.GetInt("bestscore") < 100)
				{
					GUI.Label (new Rect (SW *0.685f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "0" + PlayerPrefs.GetInt("bestscore"), guiSkin.customStyles[2]);
				}
				else
				{
					GUI.Label (new Rect (SW *0.69f ,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "" + PlayerPrefs.GetInt("bestscore"), guiSkin.customStyles[2]);
				}
				
				// Whole seconds left. It is only refreshed while the HUD draws, and the game-over
				// shout reads it later.
				timeleft = Mathf.FloorToInt(timeRemaining - Time.time);
				
				GUI.Label (new Rect (SW * 0.78f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "TIMER", guiSkin.customStyles[3]);
				GUI.DrawTexture (new Rect (SW *0.85f ,SH * 0.0055f,Screen.width * 0.123f , Screen.height * 0.09f), TimeBox);
				
				// Minutes are timeleft/60 and seconds timeleft%60. The branches choose the spacing
				// and zero padding. For example, 125 gives 2 and 5, which lands in the last else
				// and shows "00:02:05"; 90 gives 1 and 30 and shows "00:0 1:30".
				if (timeleft%60 >9)
				{
					if(timeleft/60 == 1 && timeleft%60 >= 20) 
					{
						GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0 " + (timeleft/60 )+ ":" +timeleft%60, guiSkin.customStyles[2]);
					}
					else if(timeleft/60 == 1 && timeleft%60 >= 10 && timeleft%60 < 20) 
					{
						GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0 " + (timeleft/60 )+ ": " +timeleft%60, guiSkin.customStyles[2]);
					}
					else if(timeleft/60 >=2 && timeleft%60 >= 10 && timeleft%60 < 20) 
					{
						GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0" + (timeleft/60 )+ ": " +timeleft%60, guiSkin.customStyles[2]);
					}
					else
					{
						GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0" + (timeleft/60 )+ ":" +timeleft%60, guiSkin.customStyles[2]);
					}
				}
				
				else if(timeleft/60 == 1)
				{
					GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0 " + (timeleft/60 )+ ":0" +timeleft%60, guiSkin.customStyles[2]);
				}
				
				else 
				{
					GUI.Label (new Rect (SW * 0.865f,SH * 0.03f ,SW *0.1f , SH * 0.1f ), "00:0" + (timeleft/60 )+ ":0" +timeleft%60, guiSkin.customStyles[2]);
				}
			}				
		}
		if (playerHealth <= 0) {
			// The shout plays once, only on a failed run with time still left; a timeout death has
			// timeleft 0 and stays silent.
			if(ShoutStatus && !CheckE.gameEnd && timeleft > 0)
			{
				audio.PlayOneShot(GameOverShout);
				ShoutStatus = false; 
			}
			isPause = true;
			REnable.enabled = false;
			CheckE.enabled = false;
		    // Freezes scaled time and disables input and gun handling. The panel buttons below
		    // restore timeScale before loading.
		    Time.timeScale = 0;
			if(isDeathAds)
			{
				PlayerPrefs.SetInt("GameOver", 1);
				Debug.Log("GameoverAdd");
				isDeathAds = false;
			}
			
			
			fpsController.enabled = false;
			fpsInputController.enabled = false;
			gunHandle.enabled = false;
			
			if(gameover == true )
			{
				Gun.SetActive(false);
				pistol.SetActive(false);
				 
				gameover = false;
				 
				//Save the BEST SCORE..(highscore)
				if (score >= PlayerPrefs.GetInt("bestscore"))
				{
					
					bestScore =  score;	
					
					if (score > 90)
					{
						gameScore = gameScore + 500;
					}
					else if (score > 70)
					{
						gameScore = gameScore + 400;
					}
					else if (score > 50)
					{
						gameScore = gameScore + 300;
					}
					else if (score > 30)
					{
						gameScore = gameScore + 200;
					}
					else if (score > 10)
					{
						gameScore = gameScore + 100;
					}
					
					PlayerPrefs.SetInt("bestscore", bestScore);
					PlayerPrefs.Save();
				}
				
				//Save the Game Best Score	
				gameScore = gameScore + (score * 20);	
				
				// The stored game best is floored before saving.
				if (gameScore >= PlayerPrefs.GetFloat("gamebestscore"))
				{
					
					gameBestScore =  gameScore;
					gameBestScore = Mathf.FloorToInt(gameBestScore);
					PlayerPrefs.SetFloat("gamebestscore", gameBestScore);
					PlayerPrefs.Save();
				}
				//Save the Total killed soldiers
				
				killedAll = PlayerPrefs.GetInt("killed");
				killedAll = killedAll + score;
				PlayerPrefs.SetInt("killed", killedAll);
				PlayerPrefs.Save();
				gameScore = Mathf.FloorToInt(gameScore);
				// Becomes the seconds since help was dismissed. Paused time is excluded because
				// Time.time is scaled.
				timeConsumed = Mathf.FloorToInt(Time.time - timeConsumed);

			} 

			// CheckE.gameEnd picks the cleared texture over the failed one.
			if (!CheckE.gameEnd)
			{
				GUI.DrawTexture (new Rect (SW *0.1f,SH *0.15f ,SW *0.9f ,SH *0.7f), gameOverFailedTexture);
			}
			else
			{
				GUI.DrawTexture (new Rect (SW *0.1f,SH *0.15f ,SW *0.9f ,SH *0.7f), gameOverClearedTexture);
				if (levelComplete)
				{
					PlayerPrefs.SetInt("LevelClear", 1);
					levelComplete = false;
				}
			}
			
			GUI.Label(new Rect(SW * 0.215f, SH * 0.55f, SW * 0.1f, SH * 0.1f), ": " + gameScore, guiSkin.customStyles[8]);
			GUI.Label(new Rect(SW * 0.215f, SH * 0.682f, SW * 0.1f, SH * 0.1f), ": " + PlayerPrefs.GetFloat("gamebestscore"), guiSkin.customStyles[8]);
			GUI.Label(new Rect(SW * 0.215f, SH * 0.595f, SW * 0.1f, SH * 0.1f), ": " + PlayerPrefs.GetInt("killed"), guiSkin.customStyles[8]);
			// Hours are t/3600, minutes are the total t/60 (not reduced by hours), and seconds are
			// t%60. For example, 754 s gives 12 minutes and 34 seconds, shown as ": 00:12:34"; 65
			// s takes the else and shows ": 00:01:05".
			if (timeConsumed /  60f >= 10 && (timeConsumed/60f ) < 60)
			{
				if( timeConsumed % 60f > 9)
				{
					GUI.Label(new Rect(SW * 0.215f, SH * 0.64f, SW * 0.1f, SH * 0.1f), ": 0" + Mathf.FloorToInt(timeConsumed /  3600f) + ":" + Mathf.FloorToInt(timeConsumed /  60f) + ":" + Mathf.FloorToInt(timeConsumed %  60f), guiSkin.customStyles[8]);	
				}
				else
				{
					GUI.Label(new Rect(SW * 0.215f, SH * 0.64f, SW * 0.1f, SH * 0.1f), ": 0" + Mathf.FloorToInt(timeConsumed /  3600f) + ":" + Mathf.FloorToInt(timeConsumed /  60f) + ":0" + Mathf.FloorToInt(timeConsumed %  60f), guiSkin.customStyles[8]);	
				}
			}
			else
			{
				if( timeConsumed % 60f > 9)
				{
					GUI.Label(new Rect(SW * 0.215f, SH * 0.64f, SW * 0.1f, SH * 0.1f), ": 0" + Mathf.FloorToInt(timeConsumed /  3600f) + ":0" + Mathf.FloorToInt(timeConsumed /  60f) + ":" + Mathf.FloorToInt(timeConsumed %  60f), guiSkin.customStyles[8]);	
				}
				else
				{
					GUI.Label(new Rect(SW * 0.215f, SH * 0.64f, SW * 0.1f, SH * 0.1f), ": 0" + Mathf.FloorToInt(timeConsumed /  3600f) + ":0" + Mathf.FloorToInt(timeConsumed /  60f) + ":0" + Mathf.FloorToInt(timeConsumed %  60f), guiSkin.customStyles[8]);
				}
			}

			// Retry reloads the current scene.
			if (GUI.Button(new Rect(Screen.width * 0.55f ,Screen.height * 0.4f,Screen.width * 0.35f ,Screen.height * 0.125f), "", guiSkin.customStyles[11]))
			{
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
				isPause = false;
				
			}
			
			// Exits to scene 0.
			if (GUI.Button(new Rect(Screen.width * 0.55f ,Screen.height * 0.6f,Screen.width * 0.35f ,Screen.height * 0.125f), "", guiSkin.customStyles[6]))
			{
				Time.timeScale = 1;
				Application.LoadLevel (0);
			}
		}
		if(!help)
		{
			DrawHealthBar();
		}
	} 
	
	void DrawHealthBar() {
		
		// Skipped while paused or dead, matching the HUD conditions.
		if (isPause == true || playerHealth <= 0) {
			return;
		}
		
		GUI.DrawTexture (new Rect( SW *0.0815f , SH *0f ,SW *0.333f, SH *0.1f), clockBG); 
		// 200 and above draws the normal segments; below 200 it switches to red segments and the
		// prompt.
		if(playerHealth <= 1000 && playerHealth >= 200)
		{
			// The loop is inclusive, so 1000/20.40816 = 49.0 gives 50 segments and 200 gives 9.8,
			// which yields 10 segments. Each segment is 0.3/50 of the width and spaced 0.00599 of
			// the width apart.
			for(int i=0;i<=playerHealth/20.40816f;i++)
			{
				GUI.DrawTexture (new Rect(SW *(0.098f + 0.00599f * i) , SH *0.0525f , SW * 0.3f/50, SH * 0.0312f), clockFG); 
			}
		}
		else
		{
			if(takehealthbox)
			{
				GUI.Label(new Rect(SW *0.01f, SH *0.55f, SW *0.4f, SH * 0.4f), "Use Health", guiSkin.customStyles[3]);
				// Every pass while the prompt shows queues another call; the first one that fires
				// hides the prompt.
				Invoke("falseIt", 4.1f);
			}
			for(int i=0;i<=playerHealth/20.40816f;i++)
			{
				GUI.DrawTexture (new Rect(SW *(0.098f + 0.00599f * i) , SH *0.0525f , SW * 0.3f/50, SH * 0.0312f), clockFGred); 
			}
		}
		// Shows tenths of health as a percent, so 735 shows as 73%.
		GUI.Label(new Rect(SW *0.35f , SH *0.005f , SW *0.1f , SH * 0.1f ), "" +Mathf.FloorToInt(playerHealth/10) + "%", guiSkin.customStyles[3]);
	}
	
	void DrawPauseDialog () { 
		// Runs on every paused OnGUI pass, so the weapons stay hidden and time stays frozen until
		// a button is pressed.
		Gun.SetActive(false);
		pistol.SetActive(false);
		isGamePaused = true;
		Time.timeScale = 0;
		isRedarShowing = true;
		isHideCrossOver = false;
		isReadarShow = true;
		
		
		guiSkin.horizontalSliderThumb.fixedWidth = SW * 33/1000;
		guiSkin.horizontalSliderThumb.fixedHeight = SH * 50/1000;
		
		GUI.DrawTexture (new Rect(Screen.width * 0.1f, Screen.height * 0.15f, Screen.width * 0.9f, Screen.height * 0.7f), gamePause);
			
		if (isPause) {
			if (GUI.Button (new Rect(Screen.width * 0.55f, Screen.height * 0.35f, Screen.width * 0.35f, Screen.height * 0.125f), "", guiSkin.customStyles[4])) {
				//Place GamePlay Resume Code
				isReadarShow = false;
				isGamePaused = false;
				// Resume undoes exactly what DrawGamePlayGUI disabled on pause, plus the time
				// freeze.
				CheckE.enabled = true;
				isPause = false;
				Time.timeScale = 1;
				isRedarShowing = false;
				fpsController.enabled = true;
				fpsInputController.enabled = true;
				gunHandle.enabled = true;
				isHideCrossOver = false;
				
				}
		}
				
		if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.5f, Screen.width * 0.35f, Screen.height * 0.125f), "", guiSkin.customStyles[5])) { 
				//Place Game Restart COde...
			Time.timeScale = 1; 
			isGamePaused = false;
			isRedarShowing = false;
			CheckE.enabled = true;
			isReadarShow = false;
			
			// Starts the Android activity indicator before the synchronous reload below.
			StartCoroutine(Load());
			isPause = false;
			print("Restart");
			isHideCrossOver = false;
			Application.LoadLevel(Application.loadedLevel);
			//For Loading the Sreens.. 
		}
		
		if (GUI.Button(new Rect(SW *0.55f, SH *0.65f, SW * 0.35f, SH *0.125f), "", guiSkin.customStyles[6])) {
			//Place GamePlay Exit Code...
			isPause = false;
			isReadarShow = false;
			Time.timeScale = 1;
			isRedarShowing = false;
			isGamePaused = false;
			StartCoroutine(Load());
			isHideCrossOver = false;
			Application.LoadLevel(0);
			//For Exiting...
		}
		// A stored 0 counts as unset and keeps the current field value. The slider itself never
		// returns below 0.1.
		if( PlayerPrefs.GetFloat("sensitivity") != 0)
		{
			Sensitivity = PlayerPrefs.GetFloat("sensitivity");
		}
		Sensitivity = GUI.HorizontalSlider (new Rect (Screen.width * 0.15f , Screen.height * 0.6f , Screen.width * 0.243f , Screen.height * 0.05f ), Sensitivity, 0.1f, 10f);
		
		GUI.Label (new Rect (SW * 0.16f , SH * 0.655f, SW * 0.05f, SH * 0.05f ), "0", guiSkin.customStyles[7]);
		GUI.Label (new Rect (SW * 0.211f , SH * 0.655f, SW * 0.05f, SH * 0.05f ), "25", guiSkin.customStyles[7]);
		GUI.Label (new Rect (SW * 0.26f , SH * 0.655f, SW * 0.05f, SH * 0.05f ), "50", guiSkin.customStyles[7]);
		GUI.Label (new Rect (SW * 0.311f , SH * 0.655f, SW * 0.05f, SH * 0.05f ), "75", guiSkin.customStyles[7]);
		GUI.Label (new Rect (SW * 0.365f , SH * 0.655f, SW * 0.05f, SH * 0.05f ), "100", guiSkin.customStyles[7]);
		
		// Saved on every paused pass. The multiplier is a hundredth of the slider, so 5 gives
		// 0.05.
		PlayerPrefs.SetFloat("sensitivity", Sensitivity);
		PlayerPrefs.Save();
		fpsInputController.TouchSensMult = Sensitivity * 0.01f;
		
		// Pausing also records a new best kill count, but without the bonus and lifetime-kill
		// bookkeeping of game over.
		if (score >= PlayerPrefs.GetInt("bestscore"))
		{
			
			bestScore =  score;				
			PlayerPrefs.SetInt("bestscore", bestScore);
			PlayerPrefs.Save();
		}
		
	}
		
	void DrawGamePlayGUI() 
	{
		// Escape and the on-screen button both pause. pause_Ad is picked up in Update, which
		// writes the Pause flag.
		if (GUI.Button (new Rect(SW *0f , SH*0f, SW* 0.08f , SH * 0.1f), texPause, guiSkin.customStyles[0]) || Input.GetKeyDown(KeyCode.Escape)) 
		{
			//Place GamePlay Pause Code..
			pause_Ad = true;
			// Disabling movement and the gun stops input. From the next pass OnGUI routes to
			// DrawPauseDialog, because isPause is now true.
			isPause = true;
			fpsController.enabled = false;
			fpsInputController.enabled = false;
			gunHandle.enabled = false;
			isHideCrossOver = true;
			return;
		}
	}
	
	IEnumerator Load()
	{
		// WaitForSeconds(0) only yields one step; the caller's scene load follows in the same
		// pass.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}
	
	void falseIt()
	{
		// Once this runs, the "Use Health" prompt stays hidden for the rest of the scene.
		takehealthbox = false;
	}
}
