using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives scene "monster" as the start program does: a fresh load, frames of game time, and the
/// pointer pressed on objects where the main camera sees them.
/// </summary>
public static class Play
{
	public static readonly List<string> Lines = new List<string>();
	static bool registered;

	public static MainManager Start(int seed = 1)
	{
		if (!registered)
		{
			Scene.Register();
			registered = true;
		}
		Host.Reset();
		Lines.Clear();
		Host.Print = Lines.Add;
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "monster-prefs-" + System.Guid.NewGuid() + ".txt");
		Random.InitState(seed);
		Host.LoadLevel("monster");
		return MainManager.inst;
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	public static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	public static void Down(Vector3 world)
	{
		Vector3 p = Screen(world);
		Host.Pointer(p.x, p.y, true);
		Host.Step();
	}

	public static void MoveTo(Vector3 world)
	{
		Vector3 p = Screen(world);
		Host.Pointer(p.x, p.y, true);
		Host.Step();
	}

	public static void Up()
	{
		Host.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
		Host.Step();
	}

	public static void Tap(Component c)
	{
		Down(c.transform.position);
		Up();
	}

	// Presses at one place, moves to another in a few steps and releases there.
	public static void Drag(Vector3 from, Vector3 to, float holdSeconds = 0f)
	{
		Down(from);
		for (int i = 1; i <= 4; i++) MoveTo(from + (to - from) * (i / 4f));
		Wait(holdSeconds);
		Up();
	}

	public static int Count(string line) { return Lines.FindAll(l => l == line).Count; }
}
