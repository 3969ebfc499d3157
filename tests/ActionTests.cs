/*
 * Checks the action scripts that InterActionController drives (move, rotate and scale, with loop
 * types and an end time) and checks the MainManager singleton across a level reload. Every test
 * calls Play.Start first. The action tests build actors through Actor, whose Move step adds a
 * configured MoveActionScript. They then advance simulated time with Play.Wait and assert on the
 * transform and on the controller's isPlay.
 */
using UnityEngine;
using Xunit;

public class ActionTests
{
	// An object carrying a controller and its actions, enabled in the loaded scene as the engine
	// would enable it.
	static GameObject Actor(params System.Action<GameObject>[] actions)
	{
		GameObject go = new GameObject("Actor");
		// The pose is set before any action is added, so (1, 2, 3) is the first pose that the
		// restore checks below expect.
		go.transform.localPosition = new Vector3(1, 2, 3);
		foreach (System.Action<GameObject> add in actions) add(go);
		// The controller is added after the actions, so every action component is already on the
		// object when the controller arrives.
		go.AddComponent<InterActionController>();
		return go;
	}

	/// <summary>
	/// Returns a step for Actor that adds a MoveActionScript with the given target, loop type and
	/// fEndTime, which is −1 unless one is passed.
	/// </summary>
	static System.Action<GameObject> Move(Vector3 target, LOOPTYPE loop, float end = -1f)
	{
		return go => { MoveActionScript m = go.AddComponent<MoveActionScript>(); m.vMoveTargetPosition = target; m.looptype = loop; m.fEndTime = end; };
	}

	[Fact]
	public void MoveArrivesExactlyAndInitActionRestoresThePose()
	{
		Play.Start();
		// Thirds and sevenths are not exact in binary, so the exact equality asserts below check
		// that the move lands on the target itself.
		Vector3 target = new Vector3(1f / 3f, 2f / 7f, 0.1f);
		GameObject go = Actor(Move(target, LOOPTYPE.none), a => a.AddComponent<RotateActionScript>().Amount = 90, a => a.AddComponent<ScaleActionScript>().vTargetScale = Vector3.one * 2);
		InterActionController c = go.GetComponent<InterActionController>();
		c.Action();
		// The move is still playing at 0.5 s and has finished by 1.1 s.
		Play.Wait(0.5f);
		Assert.True(c.isPlay);
		Play.Wait(0.6f);
		Assert.False(c.isPlay);
		Assert.Equal(target.x, go.transform.localPosition.x);
		Assert.Equal(target.y, go.transform.localPosition.y);
		Assert.Equal(90f, go.transform.localEulerAngles.z, 3);
		Assert.Equal(2f, go.transform.localScale.x);

		// InitAction, called partway through a move, stops the controller and puts back the first
		// position, scale and rotation.
		c.Action();
		Play.Wait(0.3f);
		c.InitAction();
		Assert.False(c.isPlay);
		Assert.Equal(new Vector3(1, 2, 3), go.transform.localPosition);
		Assert.Equal(Vector3.one, go.transform.localScale);
		Assert.Equal(0f, go.transform.localEulerAngles.z, 3);
		// Stop halts where it is.
		c.Action();
		Play.Wait(0.5f);
		c.Stop();
		Vector3 halted = go.transform.localPosition;
		Play.Wait(0.5f);
		Assert.Equal(halted, go.transform.localPosition);
		// Enabled again, it is back in its first pose.
		go.SetActive(false);
		go.SetActive(true);
		Assert.Equal(new Vector3(1, 2, 3), go.transform.localPosition);
	}

	[Fact]
	public void LoopTypesAndEndTime()
	{
		Play.Start();
		Vector3 target = new Vector3(5, 2, 3);
		GameObject loop = Actor(Move(target, LOOPTYPE.loop));
		GameObject pingpong = Actor(Move(target, LOOPTYPE.pingpong));
		// This one has end time 2.5, so it has stopped by the 3.25 s check below.
		GameObject ending = Actor(Move(target, LOOPTYPE.pingpong, 2.5f));
		foreach (GameObject go in new[] { loop, pingpong, ending }) go.GetComponent<InterActionController>().Action();
		Play.Wait(1.25f);
		// A quarter into the second round: loop starts over, pingpong is on its way back.
		Assert.Equal(2f, loop.transform.localPosition.x, 1);
		Assert.Equal(4f, pingpong.transform.localPosition.x, 1);
		Play.Wait(2f);
		Assert.True(loop.GetComponent<InterActionController>().isPlay);
		Assert.True(pingpong.GetComponent<InterActionController>().isPlay);
		Assert.False(ending.GetComponent<InterActionController>().isPlay);
	}

	[Fact]
	public void SingletonFindsTheNewOneAfterReloadAndKeepsTheQuitDialog()
	{
		MainManager first = Play.Start();
		AndroidQuitMessage quit = AndroidQuitMessage.inst;
		Assert.Same(first, MainManager.inst);
		first.gameObject.SendMessage("Btn_Title");
		Play.Wait(0.1f);
		// The == here goes through UnityEngine.Object's operator, which treats a destroyed object
		// as null. The variable first still holds the old reference, which is why NotSame holds on
		// the next line.
		Assert.True(first == null);
		Assert.NotSame(first, MainManager.inst);
		Assert.True(MainManager.inst.Title.activeSelf);
		// The quit dialog is the same instance and is still active, so it outlives the reload.
		Assert.Same(quit, AndroidQuitMessage.inst);
		Assert.True(quit.gameObject.activeInHierarchy);
	}
}
