// The start. The engine calls the scripts, so this does the engine's part and no more: it lays out
// the level as the engine's scene file would (objects, scripts and the fields that the inspector
// sets), plays it frame by frame through the engine's stand-in and takes typed commands, one a line:
// "frames N", "key NAME", "click X Y" (fractions of the width and height) and "screen".
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Level
{
	public const float Step = 1f / 30;

	public static void Main(string[] args)
	{
		Start("PlayerPrefs.txt");
		string line;
		while (Application.loadedLevel != 0 && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Start(string prefsFile)
	{
		Screen.width = 800;
		Screen.height = 480;
		Engine.layOut = LayOut;
		Engine.Open(prefsFile);
		Engine.Load(1);
	}

	public static void Run(string command)
	{
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames;
		KeyCode key;
		float x, y;
		if (word.Length == 0)
		{
			return;
		}
		if (word.Length == 2 && word[0] == "frames" && int.TryParse(word[1], out frames))
		{
			for (int i = 0; i < frames && Application.loadedLevel != 0; i++)
			{
				Engine.Frame(Step);
			}
		}
		else if (word.Length == 2 && word[0] == "key" && Enum.TryParse(word[1], out key) && Enum.IsDefined(key))
		{
			Engine.Press(key);
		}
		else if (word.Length == 3 && word[0] == "click" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			Engine.Click(x * Screen.width, y * Screen.height);
		}
		else if (word.Length == 1 && word[0] == "screen")
		{
			foreach (string item in Engine.drawn)
			{
				Console.WriteLine(item);
			}
			Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", time scale " + Time.timeScale + ", cursor " + (Screen.showCursor ? "shown" : "hidden") + ", level " + Application.loadedLevel);
		}
		else
		{
			Console.WriteLine("unknown command, skipped: " + command);
		}
	}

	// Level 0 is the menu, which is not part of this project; level 1 is the one that GamePlay runs.
	static void LayOut(int level)
	{
		if (level == 0)
		{
			Console.WriteLine("menu loaded (level 0)");
			return;
		}
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<CapsuleCollider>();
		FPSController fpsController = player.AddComponent<FPSController>();
		FPSInputController fpsInputController = player.AddComponent<FPSInputController>();
		CheckDestinationPoints points = player.AddComponent<CheckDestinationPoints>();
		points.healthbox = new Texture { name = "healthbox" };
		points.healthCounter = 3;

		GameObject pistol = Weapon("pistol", 3, 12, 3);
		GameObject gun = Weapon("Gun", 5, 30, 5);
		gun.SetActive(false);
		new GameObject("Radar").AddComponent<RadarSystem>();

		GameObject gamePlayObject = new GameObject("GamePlay");
		GamePlay gamePlay = gamePlayObject.AddComponent<GamePlay>();
		gamePlayObject.AddComponent<AudioSource>();
		gamePlay.music = gamePlayObject.AddComponent<AudioSource>();
		GunHanddle gunHandle = gamePlayObject.AddComponent<GunHanddle>();
		gunHandle.guns = new GameObject[] { pistol, gun };
		foreach (FieldInfo field in typeof(GamePlay).GetFields())
		{
			if (field.FieldType == typeof(Texture))
			{
				field.SetValue(gamePlay, new Texture { name = field.Name });
			}
		}
		gamePlay.guiSkin = new GUISkin { customStyles = new GUIStyle[12] };
		for (int i = 0; i < 12; i++)
		{
			gamePlay.guiSkin.customStyles[i] = new GUIStyle();
		}
		gamePlay.GameOverShout = Sound("GameOverShout");
		gamePlay.playerDamage = Sound("playerDamage");
		gamePlay.initialTime = 15;
		gamePlay.gunHandle = gunHandle;
		gamePlay.fpsController = fpsController;
		gamePlay.fpsInputController = fpsInputController;
		gamePlay.pistol = pistol;
		gamePlay.Gun = gun;

		// The chaser runs in from far off, the post runner walks to its post and the tower troop
		// shoots from above; each reaches its attack on the player, who stands still.
		dynamic chaser = Troop<MarineTroopHitDownRun>("Chaser", new Vector3(0, 0, 45), 50);
		chaser.music = chaser.gameObject.AddComponent<AudioSource>();
		chaser.enemyGunSound = new AudioClip[] { Sound("GunShot1"), Sound("GunShot2") };
		chaser.attackDist = 10f;
		chaser.reloadDistance = 15f;

		dynamic postRunner = Troop<MarineTroopHitDownToRun>("PostRunner", new Vector3(45, 0, 0), 50);
		postRunner.destPoint = new GameObject("Post").transform;
		postRunner.destPoint.position = new Vector3(12, 0, 0);
		postRunner.playerForDist = player.transform;
		postRunner.attackDist = 0.5f;

		dynamic tower = Troop<MarineTroopontower>("TowerTroop", new Vector3(-15, 6, 0), 30);
		tower.attackDist = 20f;
		tower.reloadDistance = 20f;
	}

	static GameObject Weapon(string name, int rounds, int clip, int ammoPack)
	{
		GameObject weapon = new GameObject(name);
		Gun ammo = weapon.AddComponent<Gun>();
		ammo.Rounds = rounds;
		ammo.Clip = clip;
		ammo.AmmoPack = ammoPack;
		return weapon;
	}

	static AudioClip Sound(string name)
	{
		return new AudioClip { name = name, length = 1 };
	}

	// A troop: its body, clips, sounds and muzzle flash, as each of the three scripts reads them.
	static T Troop<T>(string name, Vector3 place, int activationDistance) where T : MonoBehaviour
	{
		GameObject troop = new GameObject(name);
		troop.transform.position = place;
		troop.AddComponent<Rigidbody>();
		troop.AddComponent<AudioSource>();
		CapsuleCollider body = troop.AddComponent<CapsuleCollider>();
		body.radius = 0.6f;
		body.height = 2.4f;
		Animation clips = troop.AddComponent<Animation>();
		dynamic script = troop.AddComponent<T>();
		foreach (string clip in new string[] { "ReloadAnim", "moveAnim", "attackAnim", "idleAnim", "StandToSquadAnim", "Dying_squat" })
		{
			AnimationClip animationClip = new AnimationClip { name = clip, length = 1 };
			clips.AddClip(animationClip, clip);
			if (clip != "Dying_squat")
			{
				typeof(T).GetField(clip).SetValue(script, animationClip);
			}
		}
		script.flame = new GameObject("flame");
		// The stand-in keeps no child transforms, so the muzzle is the troop's own place, which its
		// capsule holds; a ray that starts inside a collider does not hit it.
		script.flamePos = troop.transform;
		script.model = troop.transform;
		script.zombieForDist = troop.transform;
		script.zombieActivationDistance = activationDistance;
		script.zombieFootStep = Sound(name + "FootStep");
		script.zombieAttack1 = Sound(name + "Attack");
		return script;
	}
}
