// Stand-in for the Unity engine's player loop, not part of Unity's API: it keeps the scene, the timed
// calls and what each frame drew, and plays the frames that its host (the example) asks for. The host
// lays out each level that is loaded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		class Timed
		{
			public float due;
			public MonoBehaviour owner;
			public Action act;
		}

		public static Action<int> layOut;
		public static readonly List<string> drawn = new List<string>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static int levelToLoad = -1;
		static List<Timed> timers = new List<Timed>();

		// Starts the player: the saved settings are read back from that file.
		public static void Open(string prefsFile)
		{
			PlayerPrefs.Open(prefsFile);
			Time.timeScale = 1;
		}

		public static void Load(int level)
		{
			levelToLoad = -1;
			foreach (GameObject go in scene)
				go.destroyed = true;
			scene.Clear();
			timers.Clear();
			Application.loadedLevel = level;
			layOut(level);
		}

		// A key press or a click (in pixels from the top left) for the next frame.
		public static void Press(KeyCode key)
		{
			Input.key = key;
		}

		public static void Click(float x, float y)
		{
			Input.click = new Vector3(x, y, 0);
		}

		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken)
				{
					b.awoken = true;
					b.Send("Awake");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled)
					b.Send("Update");
			List<Timed> all = timers;
			timers = all.FindAll(t => t.due > Time.time);
			foreach (Timed t in all)
				if (t.due <= Time.time && (t.owner == null || t.owner))
					t.act();
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled)
					b.Send("OnGUI");
			Input.key = null;
			Input.click = null;
			if (levelToLoad >= 0)
				Load(levelToLoad);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in scene)
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b)
							all.Add(b);
			return all;
		}

		internal static void After(MonoBehaviour owner, float delay, Action act)
		{
			timers.Add(new Timed { due = Time.time + delay, owner = owner, act = act });
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				After(owner, wait == null ? 0 : wait.seconds, () => Resume(owner, routine));
			}
		}

		internal static void Remove(GameObject go)
		{
			if (go != null)
			{
				go.destroyed = true;
				scene.Remove(go);
			}
		}

		internal static void Draw(string what, Rect place)
		{
			drawn.Add(what + " at " + Math.Round(place.x) + "," + Math.Round(place.y) + " " + Math.Round(place.width) + "x" + Math.Round(place.height));
		}
	}
}
