/*
 * Drives the game from standard input: Main routes Host's printing and root on/off changes to the
 * console, loads the level Scene registers, then passes each line to Command until input ends or
 * Host.quit is set. Pointer, key and alert commands each feed Host and take one step. The pointer
 * position and held state persist between commands.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start program: does the engine's part for scene "monster" at 60 frames a second of game
/// time and reads commands, one a line, until input ends or the game quits.
/// </summary>
public static class Program
{
	/// <summary>
	/// Last pointer position, starting at 0; commands without coordinates reuse it.
	/// </summary>
	static float pointerX, pointerY;
	static bool held;

	public static void Main()
	{
		Host.Print = Console.WriteLine;
		Host.ActiveChanged = go =>
		{
			// Only roots listed in Scene.Roots are reported; children and other roots change state
			// silently.
			if (go.transform.parent == null && Array.IndexOf(Scene.Roots, go.name) >= 0) Console.WriteLine(go.name + (go.activeSelf ? " on" : " off"));
		};
		Scene.Register();
		Host.LoadLevel("monster");
		// Title is the only listed root that Build creates active, so its starting state is
		// printed by hand.
		Console.WriteLine("Title on");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// A bad line, such as wait without a number, is reported and the loop reads on.
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static float Number(string s)
	{
		// Invariant culture, so "0.5" parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Pointer(string[] words, bool down)
	{
		if (words.Length > 2)
		{
			pointerX = Number(words[1]);
			pointerY = Number(words[2]);
		}
		held = down;
		Host.Pointer(pointerX, pointerY, held);
		Host.Step();
	}

	public static void Command(string[] words)
	{
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "wait": Host.Run(Number(words[1])); break;
			case "down": Pointer(words, true); break;
			// move keeps the held state, so a move between down and up drags.
			case "move": Pointer(words, held); break;
			case "up": Pointer(words, false); break;
			case "tap":
				Pointer(words, true);
				// Two steps, so the press and the release reach the game separately at the same
				// point.
				Pointer(words, false);
				break;
			case "key":
				if (words.Length < 2 || words[1] != "escape") Console.WriteLine("unknown key");
				else Host.PressKey(KeyCode.Escape);
				Host.Step();
				break;
			case "alert":
				// Rejoins the remaining words so that a label with spaces survives the split.
				string label = string.Join(" ", words, 1, words.Length - 1);
				if (!EtceteraAndroidManager.alertButtonClicked(label)) Console.WriteLine("no alert button " + label);
				Host.Step();
				break;
			case "mic": Microphone.source = ReadWav(words[1], out Microphone.sourceFrequency); break;
			case "look": Look(); break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	// Each active object with a collider or a sprite, as the main camera sees it.
	static void Look()
	{
		Camera cam = Camera.main;
		foreach (GameObject go in Host.ActiveObjects())
		{
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (go.GetComponent<Collider>() == null && sprite == null) continue;
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			string text = string.Format(CultureInfo.InvariantCulture, "{0} [{1}] at {2:0} {3:0}", go.name, go.tag, p.x, p.y);
			if (sprite != null && sprite.spriteId >= 0) text += " sprite " + sprite.Collection.spriteNames[sprite.spriteId];
			tk2dClippedSprite clipped = sprite as tk2dClippedSprite;
			if (clipped != null) text += string.Format(CultureInfo.InvariantCulture, " clipped {0:0.00}", clipped.ClipRect.height);
			Console.WriteLine(text);
		}
	}

	// A 16-bit mono WAV file as samples from -1 to 1.
	static float[] ReadWav(string path, out int frequency)
	{
		byte[] bytes = File.ReadAllBytes(path);
		frequency = BitConverter.ToInt32(bytes, 24);
		// Walks the chunks after the 12-byte RIFF header, each an id and a 4-byte length, until
		// the data chunk.
		int pos = 12;
		while (pos + 8 <= bytes.Length && System.Text.Encoding.ASCII.GetString(bytes, pos, 4) != "data") pos += 8 + BitConverter.ToInt32(bytes, pos + 4);
		// Clamped to the bytes present, so a truncated file gives fewer samples.
		int size = Math.Min(BitConverter.ToInt32(bytes, pos + 4), bytes.Length - pos - 8);
		float[] samples = new float[size / 2];
		// 16384 gives 0.5 and -32768 gives -1.
		for (int i = 0; i < samples.Length; i++) samples[i] = BitConverter.ToInt16(bytes, pos + 8 + i * 2) / 32768f;
		return samples;
	}
}
