// Stand-in for the 2D Toolkit (tk2d) sprite and UI package: sprites that carry a sprite id from a
// collection of names, clipped sprites, sprite animators that keep only their timing, UI items
// with their press and release events, and the per-frame pointer dispatcher (tk2dUIManager).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name) { return spriteNames.IndexOf(name); }
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// Host side: how long a clip plays; a looping clip plays until another is played.
	public float clipLength = 0.5f;
	public bool loop;
	public string clipName = "";
	float startedAt = -1f;

	public bool Playing { get { return startedAt >= 0 && (loop || Time.time - startedAt < clipLength); } }

	public void Play() { startedAt = Time.time; }

	public void Play(string name)
	{
		clipName = name;
		Play();
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnReleaseUIItem;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	internal void Down()
	{
		if (OnDownUIItem != null) OnDownUIItem(this);
	}

	internal void Release(bool over)
	{
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
		if (over && sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}

// Presses the UI item under the pointer (the nearest collider's) and releases it on button up; a
// release over the same item is a click.
public class tk2dUIManager : MonoBehaviour
{
	tk2dUIItem pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = ItemUnderPointer();
			if (pressed != null) pressed.Down();
		}
		if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			tk2dUIItem item = pressed;
			pressed = null;
			item.Release(ItemUnderPointer() == item);
		}
	}

	static tk2dUIItem ItemUnderPointer()
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) return null;
		tk2dUIItem item = hit.collider.GetComponent<tk2dUIItem>();
		return item != null && item.enabled ? item : null;
	}
}
