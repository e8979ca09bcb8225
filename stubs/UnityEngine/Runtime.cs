// Stand-in for the Unity engine: time, screen, input, saved preferences, scene loading and the
// engine's log. The host (the example or a test) sets the input for each frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>Set by the host: the pointer, whether it is held, the axis and the tilt.</summary>
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static float horizontalAxis;
		public static Vector3 acceleration;
		static bool heldLastFrame;
		static bool down;
		static bool up;

		internal static void BeginFrame()
		{
			down = mouseHeld && !heldLastFrame;
			up = !mouseHeld && heldLastFrame;
			heldLastFrame = mouseHeld;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? horizontalAxis : 0;
		}

		/// <summary>A held pointer is one touch.</summary>
		public static Touch[] touches
		{
			get
			{
				if (!mouseHeld)
					return new Touch[0];
				Touch touch = new Touch();
				touch.position = new Vector2(mousePosition.x, mousePosition.y);
				return new Touch[] { touch };
			}
		}
	}

	/// <summary>Kept in a small file, so that they last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;
		static string loadedPath;

		static Dictionary<string, string> Values()
		{
			if (values == null || loadedPath != path)
			{
				values = new Dictionary<string, string>();
				loadedPath = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab >= 0)
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int result;
			if (Values().TryGetValue(key, out value) && int.TryParse(value, out result))
				return result;
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene's objects are removed and the registered scene is built at the end of
		/// the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.pendingLevel = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Say(message.ToString());
		}

		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>No sound here: it says what it would play.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Host.Say("sound: " + (clip == null ? "none" : clip.name));
		}
	}

	public static class Handheld
	{
		/// <summary>No device here: it says that it would vibrate.</summary>
		public static void Vibrate()
		{
			Host.Say("vibrate");
		}
	}
}
