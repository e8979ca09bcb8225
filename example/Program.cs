using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game's scenes on the console: opens mode_select and reads commands, one a line, then
/// prints what the screen shows.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Load("mode_select");
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "quit":
						return;
					case "tap":
						if (!Play.Tap(arg))
							Console.WriteLine("no button " + arg);
						break;
					case "press":
						string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Play.Press(Number(xy[0]), Number(xy[1]));
						break;
					case "release":
						Play.Release();
						break;
					case "tilt":
						Input.horizontalAxis = Number(arg);
						break;
					case "accel":
						Input.acceleration = new Vector3(0, Number(arg), 0);
						break;
					case "background":
						Host.Broadcast("OnApplicationPause");
						Host.Frame();
						break;
					case "show":
						Console.WriteLine(Play.Show(arg) ?? "no object " + arg);
						break;
					case "run":
						Host.RunFrames(int.Parse(arg));
						break;
					case "load":
						Host.Load(arg);
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("usage: tap NAME | press X Y | release | tilt V | accel Y | background | run N | load SCENE | show NAME | quit");
				continue;
			}
			Print();
		}
	}

	/// <summary>Prints the screen; a scene that has just loaded runs its first frame before it
	/// is drawn, as in the engine.</summary>
	static void Print()
	{
		if (!Host.sceneStarted)
			Host.Frame();
		Console.WriteLine(Play.Screen());
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
