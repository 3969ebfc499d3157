using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives scene "monster" as the start program does: a fresh load, frames of game time, and the
/// pointer pressed where the main camera sees things; then the stages of a round, in order.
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
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "monster-" + System.Guid.NewGuid() + ".txt");
		Random.InitState(seed);
		Host.LoadLevel("monster");
		return MainManager.inst;
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	public static void Down(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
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

	// Presses at one place, moves to another in a few frames, holds there and releases.
	public static void Drag(Vector3 from, Vector3 to, float holdSeconds = 0f)
	{
		Down(from);
		for (int i = 1; i <= 4; i++) Down(from + (to - from) * (i / 4f));
		Wait(holdSeconds);
		Up();
	}

	public static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 60 * 30 && !done(); i++) Host.Step();
	}

	public static int Count(string line) { return Lines.Count(l => l == line); }

	public static Transform Child(GameObject go, string name) { return go.transform.FindChild(name); }

	public static Transform[] Children(Transform t) { return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray(); }

	public static FixManager Fix { get { return MainManager.inst.FixScene.GetComponent<FixManager>(); } }

	public static Transform[] Slots { get { MainManager m = MainManager.inst; return new[] { m.ArmLeft, m.ArmRight, m.Head, m.Body, m.Foot }; } }

	public static Transform Variant(Transform slot) { return Children(slot).FirstOrDefault(v => v.gameObject.activeSelf); }

	public static void ToFixScene()
	{
		Wait(1.2f);
		Tap(MainManager.inst.Title.GetComponent<TitleManager>().Btn.transform);
		Wait(5.2f);
	}

	// Past the camera pan, the parts pulled out of their hiding spots and fallen.
	public static Transform[] Search()
	{
		Wait(2.2f);
		Transform[] parts = Slots.Select(Variant).ToArray();
		foreach (Transform part in parts)
		{
			Down(part.position);
			Up();
		}
		Wait(1f);
		return parts;
	}

	public static void Assemble(Transform[] parts)
	{
		Tap(Fix.Menual);
		Wait(0.5f);
		foreach (Transform part in parts) Drag(part.position, part.GetComponent<AttachItem>().target.position - Vector3.up * 3f);
	}

	public static EatItem[] Drinks { get { return Children(Child(MainManager.inst.FixScene, "EatManager").GetChild(0)).Select(d => d.GetComponent<EatItem>()).ToArray(); } }

	// Each drink held at the mouth until it is empty, then the thank-you to its end.
	public static void Feed()
	{
		foreach (EatItem drink in Drinks)
		{
			Down(drink.transform.position);
			Up();
		}
		Wait(1f);
		foreach (EatItem drink in Drinks) Drag(drink.transform.position, Fix.mouse.transform.position - Vector3.up * 5f, 3.3f);
		Wait(3f);
	}

	public static void ToRepair()
	{
		ToFixScene();
		Assemble(Search());
		Feed();
		Tap(Fix.Btn_FIX);
	}

	public static Transform[] Damage { get { FixUFOManager r = FixUFOManager.inst; return Children(r.tBody).Concat(Children(r.tDirty)).Concat(Children(r.tBolt)).ToArray(); } }

	public static Transform Tool(string damageTag)
	{
		string name = damageTag == "Spark" ? "FixMechine" : damageTag == "Dirty" ? "Cleaner" : "Monkey";
		return Child(MainManager.inst.FixUFOScene, name);
	}

	// Each piece left is worked with its own tool until it hides, then the launch.
	public static void Repair()
	{
		foreach (Transform piece in Damage.Where(d => d.gameObject.activeSelf)) Drag(Tool(piece.tag).position, piece.position, 1.5f);
		Until(() => MainManager.inst.GameScene.activeSelf);
	}

	// Holds the pointer until the flight ends one way or the other.
	public static void Fly()
	{
		Wait(1.5f);
		Host.Pointer(640, 360, true);
		Until(() => !MainManager.inst.GameScene.activeSelf);
		Up();
	}

	public static void FixFins()
	{
		UFOAttachItem[] fins = Children(Child(MainManager.inst.FixUFOScene2, "Fins")).Select(f => f.GetComponent<UFOAttachItem>()).ToArray();
		for (int round = 0; round < 3; round++)
		{
			foreach (UFOAttachItem fin in fins.Where(f => f.target.gameObject.activeSelf)) Drag(fin.transform.position, fin.target.position - Vector3.up * 3f);
		}
		Until(() => MainManager.inst.GameScene.activeSelf);
	}

	// From the start through a crash, the crash repair and a second flight to the top.
	public static void ToEnding()
	{
		ToRepair();
		Repair();
		Fly();
		FixFins();
		Fly();
	}
}
