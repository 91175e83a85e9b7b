// Stand-in for the Unity engine, not the engine: the screen, GUI, input, time, settings and level
// loading as the scripts call them. Each GUI call is kept in Engine.drawn as what this frame drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Return = 13, Escape = 27, Space = 32 }

	public enum AndroidActivityIndicatorStyle { Large }

	public class Texture : Object
	{
	}

	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Draw("texture " + image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("label \"" + text + "\"", position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("button \"" + text + "\"", position);
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Engine.Draw("button " + image.name, position);
			return Clicked(position);
		}

		static bool Clicked(Rect position)
		{
			return Input.click != null && position.Contains(Input.click.Value);
		}

		// A click inside the slider gives the value at that point.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (Clicked(position))
				value = leftValue + (Input.click.Value.x - position.x) / position.width * (rightValue - leftValue);
			Engine.Draw("slider " + value.ToString("0.##", CultureInfo.InvariantCulture), position);
			return value;
		}
	}

	public static class Screen
	{
		public static int width, height;
		public static bool showCursor = true;
	}

	public static class Input
	{
		internal static KeyCode? key;
		internal static Vector3? click;

		// True in the frame of a key press or a click.
		public static bool anyKey { get { return key != null || click != null; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.key == key;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// The scene is cleared at the end of the frame and the host lays out that level.
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}
	}

	// A device stand-in: it only writes out that the indicator started.
	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
			Handheld.style = style;
		}

		public static void StartActivityIndicator()
		{
			Console.WriteLine("activity indicator (" + style + ") started");
		}
	}

	public static class Debug
	{
		// The player log is standard error; the Draw calls are editor-only and draw nothing.
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Settings by key; Save writes them to the file that the player reads back at its next start.
	public static class PlayerPrefs
	{
		static string file;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] part = line.Split('\t');
					values[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
				}
		}

		public static string GetString(string key) { return Get(key, ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		static T Get<T>(string key, T missing)
		{
			return values.TryGetValue(key, out object value) && value is T found ? found : missing;
		}
	}
}
