/*
 * Checks one game rule per test against a fresh level 1, each starting with Begin to close the
 * instructions screen and keep the named troops. Values are set straight on the level's GamePlay
 * or stored settings, frames are run with typed commands, and the result is read from drawn items,
 * heard sounds, stored settings or object state.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play
{
	[Theory]
	[InlineData(0, 3, false)]
	[InlineData(0, 0, true)]
	public void WeaponSwapsOnlyWhileTheClipHoldsRoundsOrNoPackIsLeft(int clip, int packs, bool swaps)
	{
		// With no troops kept, the click lands on the weapon button. The gun shows only after a
		// swap: an empty clip with packs left gives no swap, while an empty clip with no packs
		// gives one.
		Begin();
		Gun pistol = gamePlay.pistol.transform.GetComponent<Gun>();
		pistol.Clip = clip;
		pistol.AmmoPack = packs;
		Run("click 0.1 0.2", "frames 1");
		Assert.Equal(swaps, GameObject.Find("Gun") != null);
	}

	[Theory]
	[InlineData(95, 0, 2400, 95)]
	[InlineData(75, 0, 1900, 75)]
	[InlineData(55, 0, 1400, 55)]
	[InlineData(35, 0, 900, 35)]
	[InlineData(15, 0, 400, 15)]
	[InlineData(5, 0, 100, 5)]
	[InlineData(20, 50, 400, 50)]
	public void GameScoreIsKillsTimes20PlusTheBestScoreBonusBand(int kills, int best, float gameScore, int bestAfter)
	{
		PlayerPrefs.SetInt("bestscore", best);
		Begin();
		GamePlay.score = kills;
		gamePlay.playerHealth = 0;
		Run("frames 1");
		Assert.Equal(gameScore, PlayerPrefs.GetFloat("gamebestscore"));
		Assert.Equal(bestAfter, PlayerPrefs.GetInt("bestscore"));
	}

	[Theory]
	[InlineData(false, false, 1)]
	[InlineData(true, false, 0)]
	[InlineData(false, true, 0)]
	public void ShoutPlaysOnlyForADeathInTimeOnAnUnclearedLevel(bool timeOut, bool cleared, int shouts)
	{
		// Set before Begin, so a run with the player alive lets the one second run out within the
		// 40 frames.
		gamePlay.initialTime = 1;
		Begin();
		Find<CheckDestinationPoints>().gameEnd = cleared;
		if (!timeOut)
		{
			gamePlay.playerHealth = 0;
		}
		Run("frames 40");
		Assert.Equal(shouts, Heard("GameOverShout"));
		// LevelClear is stored as 1 only when the level was cleared.
		Assert.Equal(cleared ? 1 : 0, PlayerPrefs.GetInt("LevelClear"));
		Assert.True(Shows(cleared ? "texture gameOverClearedTexture" : "texture gameOverFailedTexture"));
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(5, 5)]
	public void SavedSensitivityOfZeroMeansUnset(float saved, float shown)
	{
		PlayerPrefs.SetFloat("sensitivity", saved);
		// A saved 0 falls back to this value of 3, and the touch multiplier is the shown value
		// divided by 100.
		gamePlay.Sensitivity = 3;
		Begin();
		Run("key Escape", "frames 1");
		Assert.True(Shows("slider " + shown));
		Assert.Equal(shown / 100, gamePlay.fpsInputController.TouchSensMult, 0.0001f);
	}

	[Theory]
	[InlineData("0.55", 1)]
	[InlineData("0.7", 0)]
	public void PauseDialogRestartsTheLevelOrExitsToTheMenu(string y, int level)
	{
		Begin();
		GamePlay.score = 5;
		// In the pause dialog, a click at height 0.55 reloads level 1 and one at 0.7 loads level
		// 0. Both make a new GamePlay and keep the score of 5 as the best.
		Run("key Escape", "frames 1", "click 0.6 " + y, "frames 1");
		Assert.Contains("activity indicator (Large) started", output.ToString());
		Assert.NotSame(gamePlay, Find<GamePlay>());
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(5, PlayerPrefs.GetInt("bestscore"));
	}

	[Theory]
	[InlineData(83, "00:0 1:23")]
	[InlineData(75, "00:0 1: 15")]
	[InlineData(135, "00:02: 15")]
	[InlineData(145, "00:02:25")]
	[InlineData(65, "00:0 1:05")]
	[InlineData(125, "00:02:05")]
	public void TimerPadsMinutesAndSeconds(int left, string timer)
	{
		Begin();
		// The extra half second leaves room for the frame that runs before the check, so the whole
		// seconds left stay at left.
		gamePlay.timeRemaining = Time.time + left + 0.5f;
		Run("frames 1");
		// Shows compares the whole drawn label, so each expected string must match exactly, spaces
		// included.
		Assert.True(Shows("label \"" + timer + "\""));
	}

	[Theory]
	[InlineData(659, ": 00:10:59")]
	[InlineData(605, ": 00:10:05")]
	[InlineData(75, ": 00:01:15")]
	[InlineData(545, ": 00:09:05")]
	public void TimeTakenPadsMinutesAndSeconds(int taken, string label)
	{
		Begin();
		gamePlay.timeConsumed = Time.time - taken - 0.5f;
		gamePlay.playerHealth = 0;
		Run("frames 1");
		Assert.True(Shows("label \"" + label + "\""));
	}

	[Fact]
	public void LowHealthTurnsTheBarRedWithAHintThatGoesAfter4Point1Seconds()
	{
		Begin();
		gamePlay.playerHealth = 150;
		Run("frames 1");
		Assert.Equal(8, Count("texture clockFGred"));
		Assert.True(Shows("label \"Use Health\""));
		// The hint is still drawn after 123 frames and gone after 125, which brackets its
		// lifetime.
		Run("frames 122");
		Assert.True(Shows("label \"Use Health\""));
		Run("frames 2");
		Assert.False(Shows("label \"Use Health\""));
	}

	[Fact]
	public void ChaserDealsNoDamageAndIsMutedWhilePaused()
	{
		Begin("Chaser");
		// Waits for the chaser's first shot before pausing, so a second shot or lost health during
		// the paused 100 frames would fail.
		while (Heard("GunShot") == 0)
		{
			Run("frames 1");
		}
		Run("key Escape", "frames 1");
		float health = gamePlay.playerHealth;
		Run("frames 100");
		MarineTroopHitDownRun chaser = Find<MarineTroopHitDownRun>();
		Assert.Equal(health, gamePlay.playerHealth);
		Assert.Equal(1, Heard("GunShot"));
		Assert.False(chaser.music.enabled);
		Assert.Equal(RigidbodyConstraints.FreezeAll, chaser.rigidbody.constraints);
	}

	[Fact]
	public void RetryDuringTheChasersReloadGivesAChaserThatRunsIn()
	{
		Begin("Chaser");
		// Waits for the hit-down state, then restarts from the pause dialog and closes the new
		// instructions screen.
		while (!Find<MarineTroopHitDownRun>().isEnemyHitDown)
		{
			Run("frames 1");
		}
		Run("key Escape", "frames 1", "click 0.6 0.55", "frames 1", "key Space", "frames 30");
		Assert.True(GameObject.Find("Chaser").transform.position.z < 44);
	}

	[Fact]
	public void DeathClipStopsThePostRunner()
	{
		Begin("PostRunner");
		Transform runner = GameObject.Find("PostRunner").transform;
		Run("frames 30");
		runner.animation.Play("Dying_squat");
		Vector3 place = runner.position;
		Run("frames 60");
		Assert.Equal(place, runner.position);
		Assert.Equal(RigidbodyConstraints.FreezeAll, runner.rigidbody.constraints);
	}

	[Fact]
	public void TroopsFootstepsAndHitSoundsAreCalledByName()
	{
		Begin("Chaser", "PostRunner", "TowerTroop");
		MarineTroopontower tower = Find<MarineTroopontower>();
		tower.attackDist = 10;
		Run("frames 130");
		// The tower troop's attack distance is widened after 130 frames. The log must not contain
		// a sound call that failed by name.
		tower.attackDist = 20;
		Run("frames 240");
		Assert.DoesNotContain("couldn't be called", log.ToString());
		Assert.True(Heard("ChaserFootStep") > 0 && Heard("PostRunnerFootStep") > 0 && Heard("TowerTroopFootStep") > 0);
		Assert.True(Heard("PostRunnerAttack") > 0 && Heard("TowerTroopAttack") > 0);
	}
}
