using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example's input and output: taps, presses and tilt for the frames it runs, and what the
/// screen shows.
/// </summary>
public static class Play
{
	static int saidShown;

	public static GUITexture Button(string name)
	{
		foreach (GameObject go in Host.Objects())
			if (go.name == name && go.GetComponent<GUITexture>() != null)
				return go.GetComponent<GUITexture>();
		return null;
	}

	/// <summary>Presses on one frame and releases on the next, at the centre of the button.</summary>
	public static bool Tap(string name)
	{
		GUITexture button = Button(name);
		if (button == null)
			return false;
		Rect r = button.screenRect;
		Press(r.x + r.width / 2, r.y + r.height / 2);
		Release();
		return true;
	}

	public static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = true;
		Host.Frame();
	}

	public static void Release()
	{
		Input.mouseHeld = false;
		Host.Frame();
	}

	public static GameObject Player()
	{
		return GameObject.FindWithTag("Player");
	}

	/// <summary>The named active object's place, rotation and scale, and a GUITexture's picture.</summary>
	public static string Show(string name)
	{
		GameObject go = Host.Objects().Find(o => o.name == name);
		if (go == null)
			return null;
		Transform t = go.transform;
		string line = name + " at " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale;
		GUITexture gui = go.GetComponent<GUITexture>();
		if (gui != null)
			line += ", texture " + (gui.texture == null ? "none" : gui.texture.name);
		return line;
	}

	/// <summary>The scene, the enabled texts and buttons, the player's place, and what the engine
	/// said since the last look, each line once with its count.</summary>
	public static string Screen()
	{
		List<string> lines = new List<string> { "scene: " + Application.loadedLevelName };
		List<string> buttons = new List<string>();
		foreach (GameObject go in Host.Objects())
		{
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				lines.Add("  " + go.name + ": " + text.text.Replace("\n", " ").Trim());
			GUITexture button = go.GetComponent<GUITexture>();
			if (button != null && button.enabled)
				buttons.Add(go.name);
		}
		lines.Add("  buttons: " + string.Join(", ", buttons));
		if (Player() != null)
			lines.Add("  player at " + Player().transform.position);
		foreach (IGrouping<string, string> said in Host.said.Skip(saidShown).GroupBy(s => s))
			lines.Add("  said: " + said.Key + (said.Count() > 1 ? " (x" + said.Count() + ")" : ""));
		saidShown = Host.said.Count;
		return string.Join(Environment.NewLine, lines);
	}
}
