/*
 * Drives the level through the same typed commands as the example's console, with each frame
 * lasting 1/30 s. It checks what the HUD drew, which sounds were heard, which settings were saved,
 * and where the troops stand and which clips they play. Click commands give fractions of the
 * screen, so at the example's 800 by 480, "0.1 0.2" lands at pixel 80,96. Settings are set before
 * the level's first frames so that GamePlay reads them when it starts.
 */
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md.
public class JobTests : Play
{
	[Theory]
	[InlineData("False", false, 0)]
	[InlineData("", true, 1)]
	public void SoundSettingsAreReadAtStart(string saved, bool on, float volume)
	{
		// A saved "False" turns the music off and the listener's volume to 0. An empty value
		// counts as on and is written back as "True", as the last assertion checks.
		PlayerPrefs.SetString("MusicOn", saved);
		PlayerPrefs.SetString("SoundOn", saved);
		Run("frames 1");
		Assert.Equal(on, gamePlay.music.enabled);
		Assert.Equal(volume, AudioListener.volume);
		Assert.Equal(on ? "True" : "False", PlayerPrefs.GetString("SoundOn"));
	}

	[Fact]
	public void InstructionsScreenShowsUntilAKeyStartsTheClock()
	{
		// Thirty frames make one second. The instructions stay up, and the clock, radar and weapon
		// stay off, until a key is pressed.
		Run("frames 30");
		Assert.True(Shows("texture description"));
		Assert.True(Shows("label \"CAUTIONS\""));
		Assert.False(Shows("label \"KILLS\""));
		Assert.Null(GameObject.Find("pistol"));
		Assert.False(Find<RadarSystem>().enabled);
		Run("key Return", "frames 1");
		Assert.True(Find<RadarSystem>().enabled);
		Assert.True(Shows("label \"00:00:15\""));
		Assert.NotNull(GameObject.Find("pistol"));
	}

	[Fact]
	public void HudShowsHealthAmmoKillsBestAndTimer()
	{
		PlayerPrefs.SetInt("bestscore", 42);
		Begin();
		// Half of the 1000 full health reads as 50%. Score and best are padded to three digits,
		// and the pistol's 3 rounds and 12 clip are padded to two.
		gamePlay.playerHealth = 500;
		GamePlay.score = 7;
		Run("frames 1");
		Assert.Equal(25, Count("texture clockFG"));
		Assert.True(Shows("label \"50%\""));
		Assert.True(Shows("texture healthbox") && Shows("label \"3\""));
		Assert.True(Shows("texture Ammo") && Shows("label \"03\"") && Shows("label \"12\""));
		Assert.True(Shows("label \"007\"") && Shows("label \"042\""));
		Assert.True(Shows("label \"00:00:14\""));
	}

	[Fact]
	public void ClickOnTheWeaponPictureSwapsPistolAndGun()
	{
		Begin();
		// This clicks pixel 80,96, over the weapon picture, so the gun's 5 rounds and 30 clip
		// replace the pistol's on the HUD.
		Run("click 0.1 0.2", "frames 1");
		Assert.Null(GameObject.Find("pistol"));
		Assert.NotNull(GameObject.Find("Gun"));
		Assert.True(Shows("label \"05\"") && Shows("label \"30\""));
		Run("click 0.1 0.2", "frames 1");
		Assert.NotNull(GameObject.Find("pistol"));
		Assert.True(Shows("label \"03\"") && Shows("label \"12\""));
	}

	[Fact]
	public void PauseButtonFreezesPlayAndResumeGivesItBack()
	{
		Begin();
		// Pause freezes time and switches off movement, touch input and weapon handling. The next
		// click sets the slider, which saves 6.21 and gives a touch multiplier of a hundredth of
		// that, 0.0621.
		Run("click 0.04 0.05", "frames 1");
		Assert.True(Shows("texture gamePause"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(gamePlay.fpsController.enabled || gamePlay.fpsInputController.enabled || gamePlay.gunHandle.enabled);
		Assert.Null(GameObject.Find("pistol"));
		Run("click 0.3 0.62", "frames 1");
		Assert.True(Screen.showCursor);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Assert.Equal(6.21f, PlayerPrefs.GetFloat("sensitivity"), 0.01f);
		Assert.Equal(0.0621f, gamePlay.fpsInputController.TouchSensMult, 0.0001f);
		Run("click 0.6 0.4", "frames 2");
		Assert.Equal(1, Time.timeScale);
		Assert.True(gamePlay.fpsController.enabled && gamePlay.fpsInputController.enabled && gamePlay.gunHandle.enabled);
		Assert.False(Screen.showCursor);
		Assert.NotNull(GameObject.Find("pistol"));
	}

	[Fact]
	public void ChasersShotFlashesBloodForAThirdOfASecond()
	{
		Begin("Chaser");
		while (Heard("GunShot") == 0)
		{
			Run("frames 1");
		}
		Assert.True(Shows("texture blood"));
		// Ten frames make a third of a second, by which time the blood flash is gone.
		Run("frames 10");
		Assert.False(Shows("texture blood"));
	}

	[Fact]
	public void DeathShowsTheFailedResultAndSavesScores()
	{
		gamePlay.initialTime = 60;
		PlayerPrefs.SetInt("killed", 10);
		Begin("Chaser", "PostRunner", "TowerTroop");
		GamePlay.score = 3;
		// 900 frames are 30 s, less than the 60 s clock, so the failed result comes from health
		// reaching zero.
		Run("frames 900");
		Assert.True(gamePlay.playerHealth <= 0);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Heard("GameOverShout"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal(3, PlayerPrefs.GetInt("bestscore"));
		Assert.Equal(60, PlayerPrefs.GetFloat("gamebestscore"));
		// This run's 3 kills add to the 10 saved, giving 13. The saved time equals the 60 s clock
		// setting.
		Assert.Equal(13, PlayerPrefs.GetInt("killed"));
		Assert.True(Shows("texture gameOverFailedTexture"));
		Assert.True(Shows("label \": 60\"") && Shows("label \": 13\""));
		// Two frames are needed: the level loads again at the end of the frame that saw the click,
		// and the new scene's scripts start and draw only in the next frame.
		Run("click 0.6 0.45", "frames 2");
		GamePlay retried = Find<GamePlay>();
		Assert.NotSame(gamePlay, retried);
		Assert.True(Shows("texture description"));
		retried.playerHealth = 0;
		// Zero health ends the retried game, and its menu button loads level 0, which the example
		// reports as the menu.
		Run("frames 1", "click 0.6 0.65", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("menu loaded", output.ToString());
	}

	[Fact]
	public void ChaserRunsInReloadsOnceAndShootsEvery26To32Frames()
	{
		gamePlay.initialTime = 60;
		Begin("Chaser");
		Transform chaser = GameObject.Find("Chaser").transform;
		Run("frames 30");
		Assert.True(chaser.position.z < 44);
		while (!chaser.GetComponent<MarineTroopHitDownRun>().isEnemyHitDown)
		{
			Run("frames 1");
		}
		Assert.True(chaser.animation.IsPlaying("ReloadAnim"));
		float reloadedAt = chaser.position.z;
		Run("frames 30");
		Assert.Equal(reloadedAt, chaser.position.z);
		int last = 0, shots = 0;
		for (int frame = 0; frame < 400; frame++)
		{
			Run("frames 1");
			if (Heard("GunShot") > shots)
			{
				// Shots come 26 to 32 frames apart, about 0.87 to 1.07 s, and each takes 20 of the
				// 1000 health.
				Assert.True(shots == 0 || frame - last >= 26 && frame - last <= 32);
				Assert.NotNull(GameObject.Find("flame(Clone)"));
				last = frame;
				shots++;
			}
		}
		Assert.Equal(1000 - 20 * shots, gamePlay.playerHealth);
		Assert.True(Heard("GunShot1") > 0 && Heard("GunShot2") > 0);
		Assert.False(chaser.animation.IsPlaying("ReloadAnim"));
		Assert.True(chaser.position.z <= 10);
	}

	[Fact]
	public void PostRunnerWalksToItsPostThenShootsFromThere()
	{
		Begin("PostRunner");
		Transform runner = GameObject.Find("PostRunner").transform;
		Assert.True(runner.animation.IsPlaying("moveAnim"));
		Run("frames 300");
		Vector3 post = runner.position;
		Assert.True(Vector3.Distance(post, new Vector3(12, 0, 0)) <= 0.5f);
		Assert.True(runner.animation.IsPlaying("attackAnim") && !runner.animation.IsPlaying("moveAnim"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, runner.rigidbody.constraints);
		float health = gamePlay.playerHealth;
		Run("frames 10");
		// Nine health in ten frames is 27 a second, and the assertion after PlayOneSecondAt(60)
		// expects the same 27.
		Assert.Equal(health - 9, gamePlay.playerHealth, 0.01f);
		Assert.Equal(post, runner.position);
		health = gamePlay.playerHealth;
		PlayOneSecondAt(60);
		Assert.Equal(health - 27, gamePlay.playerHealth, 0.1f);
		Assert.NotNull(GameObject.Find("flame(Clone)"));
		Assert.True(Heard("PostRunnerAttack") > 0);
	}

	[Fact]
	public void TowerTroopTurnsToThePlayerAndShootsWithoutMoving()
	{
		Begin("TowerTroop");
		Transform tower = GameObject.Find("TowerTroop").transform;
		Assert.True(tower.animation.IsPlaying("ReloadAnim"));
		Run("frames 90");
		Assert.False(tower.animation.IsPlaying("ReloadAnim"));
		Assert.True(tower.animation.IsPlaying("attackAnim"));
		Assert.Equal(new Vector3(-15, 6, 0), tower.position);
		// From (-15,6,0) toward the player at (0,1,0), the flat direction is +x, and atan2(15, 0)
		// gives a yaw of 90 degrees.
		Assert.Equal(90, tower.eulerAngles.y, 0.5f);
		float health = gamePlay.playerHealth;
		Run("frames 10");
		Assert.Equal(health - 9, gamePlay.playerHealth, 0.01f);
		Assert.NotNull(GameObject.Find("flame(Clone)"));
		health = gamePlay.playerHealth;
		PlayOneSecondAt(60);
		Assert.Equal(health - 27, gamePlay.playerHealth, 0.1f);
	}
}
