using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes on the one static engine stand-in, with PlayerPrefs in a
/// file of its own, and leaves the statics as it found them.
/// </summary>
public abstract class Game : IDisposable
{
	readonly string savedPrefs = PlayerPrefs.path;

	protected Game()
	{
		Scenes.Register();
		PlayerPrefs.path = Path.GetTempFileName();
		UnityEngine.Random.seed = 7;
		Input.mouseHeld = false;
		Input.horizontalAxis = 0;
		Input.acceleration = Vector3.zero;
		ControlBasics.controlsType = ControlBasics.ACCEL;
		ControlBasics.gameplayMode = 0;
		ControlBasics.currentLevelNumber = 0;
		TapJoyController.SetPurchasesForTest("");
		Host.said.Clear();
		Host.errors.Clear();
	}

	public void Dispose()
	{
		Input.mouseHeld = false;
		Host.Frame();
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.path = savedPrefs;
		TapJoyController.SetPurchasesForTest("");
		Assert.Empty(Host.errors);
	}

	/// <summary>Opens the scene and runs frames, the first of which starts its scripts.</summary>
	protected static void Open(string scene, int frames = 1)
	{
		Assert.True(Host.Load(scene));
		Host.RunFrames(frames);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static bool Shown(string button)
	{
		GUITexture found = Play.Button(button);
		return found != null && found.enabled;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<GUIText>().text;
	}

	protected static bool Said(string line)
	{
		return Host.said.Contains(line);
	}
}
