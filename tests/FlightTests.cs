/*
 * Checks a round of the game from the ship repair onward, each test starting from a fresh load
 * through Play.Start and then driving the stages with Play's helpers. The repair test works each
 * tool against its own damage, the flight test presses on and beside the ship to climb, tilt and
 * sink, the crash test flies into clouds and through the fin repair, and the last two start from
 * Play.ToEnding for the postcard and the voice recorder. Assertions read the host's log in
 * Play.Lines, the banner string and object states after fixed waits, so they pin the game's
 * timings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	/// <summary>
	/// Presses at a world point and keeps the pointer down for the given game time without
	/// releasing, so a later Down moves the same press and Play.Up ends it.
	/// </summary>
	static void Hold(Vector3 world, float seconds)
	{
		Play.Down(world);
		Play.Wait(seconds);
	}

	[Fact]
	public void ToolsRepairTheirOwnDamageThenTheUFOLaunches()
	{
		MainManager main = Play.Start();
		Play.ToRepair();
		FixUFOManager repair = FixUFOManager.inst;
		Assert.Equal("SmartBanner TopCenter", AdMobAndroid.banner);
		Assert.Contains("sound mod_bgm", Play.Lines);
		Assert.All(Play.Children(repair.tDirty).Concat(Play.Children(repair.tBolt)), d => Assert.True(d.gameObject.activeSelf));
		Assert.All(Play.Damage, d => Assert.Equal(1f, d.GetComponent<tk2dSprite>().color.a));
		Transform spark = Play.Children(repair.tBody).First(s => s.gameObject.activeSelf);
		Transform dirt = repair.tDirty.GetChild(0);
		Transform welder = Play.Tool("Spark");
		Vector3 home = welder.position;
		FixMechine tip = welder.GetChild(0).GetComponent<FixMechine>();

		// Grabbing the welder plays catch_tool and moves it to (-2, 4, 0) from home.sZ(90), so it
		// no longer sits under the pressed point.
		Play.Down(home);
		Assert.Equal("sound catch_tool", Play.Lines.Last());
		Assert.Equal(home.sZ(90) + new Vector3(-2, 4, 0), welder.position);
		// Holding the welder over dirt leaves the dirt fully opaque, because a tool only works on
		// damage of its own kind.
		Hold(dirt.position, 0.5f);
		Assert.Equal(1f, dirt.GetComponent<tk2dSprite>().color.a);
		Hold(spark.position, 0.5f);
		Assert.True(spark.GetComponent<tk2dSprite>().color.a < 1f);
		Assert.True(tip.audio.isPlaying);
		Assert.True(welder.GetComponent<InterActionController>().isPlay);
		Assert.Equal("eye3", main.Eye0.clipName);
		// Moving away to (0, 15, 0) while still pressed stops the tip sound and the animation and
		// sets eye2, so work only runs while the tip stays on its piece.
		Hold(new Vector3(0, 15, 0), 0.1f);
		Assert.Equal("eye2", main.Eye0.clipName);
		Assert.False(tip.audio.isPlaying);
		Assert.False(welder.GetComponent<InterActionController>().isPlay);
		// A further second on the spark (1.5 s in all) hides it, plays a fix sound and puts the
		// first SuchEffect at the spark's first child, taken through pZ(-5).
		Hold(spark.position, 1f);
		Assert.False(spark.gameObject.activeSelf);
		Assert.StartsWith("sound fix", Play.Lines.Last());
		Assert.Equal(spark.GetChild(0).position.pZ(-5), RecycleManager.inst.SuchEffect[0].transform.position);
		Play.Up();
		Assert.Equal(home, welder.position);

		foreach (Transform piece in Play.Damage.Where(d => d.gameObject.activeSelf)) Play.Drag(Play.Tool(piece.tag).position, piece.position, 1.5f);
		// Clearing the last piece removes the banner, turns on the body light, moves the robot
		// under the ship and starts the left wall.
		Assert.Null(AdMobAndroid.banner);
		Assert.True(repair.BodyLight.activeSelf);
		Assert.Same(repair.tUFO.transform, main.FixRobot.parent);
		Assert.True(repair.Wall_left.isPlay);
		// Launch timeline: fire and background by 1.1 s, ship animation after 1 s more, and the
		// game scene replaces the repair scene 2.5 s after that.
		Play.Wait(1.1f);
		Assert.True(repair.UFOFIRE.activeSelf);
		Assert.True(repair.BG.isPlay);
		Play.Wait(1f);
		Assert.True(repair.tUFO.GetComponent<InterActionController>().isPlay);
		Play.Wait(2.5f);
		Assert.True(main.GameScene.activeSelf);
		Assert.False(main.FixUFOScene.activeSelf);
	}

	[Fact]
	public void FlightClimbsSteersSinksAndCollects()
	{
		MainManager main = Play.Start();
		Play.ToRepair();
		Play.Repair();
		Transform ufo = Play.Child(main.GameScene, "UFO");
		Transform camera = Play.Child(main.GameScene, "GameCamera");
		Assert.Equal("SmartBanner BottomCenter", AdMobAndroid.banner);
		Assert.Equal("sound game_bgm", Play.Lines.Last());
		Assert.Same(ufo, main.FixRobot.parent);
		DecoManager deco = DecoManager.inst;
		// The three decoration sprites are either all devils or all angels, never a mix.
		string[] names = deco.DecoItem.Select(d => d.Collection.spriteNames[d.spriteId]).ToArray();
		Assert.True(names.SequenceEqual(new[] { "devil01", "devil02", "devil03" }) || names.SequenceEqual(new[] { "angel01", "angel02", "angel03" }));
		Assert.All(deco.DecoItem, d => Assert.InRange(d.transform.localPosition.x, -15, 15));
		Assert.All(Play.Children(Play.Child(main.GameScene, "Clouds")), c => Assert.InRange(c.GetComponent<InterActionController>().InitScale.x, 0.4f, 0.9f));

		Play.Wait(1f);
		Assert.Equal(-10f, ufo.position.y, 3);
		float y = ufo.position.y;
		// Expected climb is 0.2 × 91 = 18.2, counting the frame Down steps along with those of the
		// 1.5 s wait.
		Hold(ufo.position, 1.5f);
		Assert.Equal(y + 0.2f * 91, ufo.position.y, 1);
		Assert.Equal("sound ufo_up", Play.Lines.Last());
		Assert.True(ufo.FindChild("Fire").gameObject.activeSelf);
		Assert.Equal(ufo.position.y - 0.2f, camera.position.y, 3);
		// A press 2.5 units right of the ship tilts it to 350 degrees, that is 10 degrees toward
		// the press.
		Hold(ufo.position + new Vector3(2.5f, 0, 0), 0.1f);
		Assert.Equal(350f, ufo.localEulerAngles.z, 1);
		// Held far to the right for 5 s, the ship stops 3 units inside the right screen edge.
		Hold(ufo.position + new Vector3(10, 0, 0), 5f);
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 3f, ufo.position.x, 3);
		Play.Up();
		y = ufo.position.y;
		Play.Wait(0.5f);
		// After release the ship sinks 0.2 a frame, 6 units over the 30 frames of the half-second
		// wait, with the fire off.
		Assert.Equal(y - 0.2f * 30, ufo.position.y, 1);
		Assert.False(ufo.FindChild("Fire").gameObject.activeSelf);

		// A decoration in the way is collected.
		Transform pickup = deco.DecoItem[0].transform;
		// Stopping its animation keeps the placed position until the overlap is checked.
		pickup.GetComponent<InterActionController>().Stop();
		pickup.position = ufo.position;
		Play.Wait(0.1f);
		Assert.False(pickup.gameObject.activeSelf);
		Assert.True(deco.Deco1);
		Assert.True(deco.GameDeco[0].gameObject.activeSelf);
		Assert.Contains("sound cloth", Play.Lines);

		// Each new round places the clouds anew, within 3 of the middle.
		for (int i = 0; i < 8; i++)
		{
			// Each off-and-on pair counts as a new round, and the check below sees only the last
			// placement.
			main.GameScene.SetActive(false);
			main.GameScene.SetActive(true);
		}
		Assert.All(Play.Children(Play.Child(main.GameScene, "Clouds")), c => Assert.InRange(c.position.x, -3f, 3f));
	}

	[Fact]
	public void FourthCloudCrashesThenTheFinsAreFixedAndTheFlightGoesOn()
	{
		MainManager main = Play.Start();
		Play.ToRepair();
		Play.Repair();
		Transform ufo = Play.Child(main.GameScene, "UFO");
		UFO_Move move = ufo.GetComponent<UFO_Move>();
		// Play.Fly keeps a press at screen point (640, 360) until the game scene closes; four
		// thunder hits end in the crash.
		Play.Fly();
		Assert.True(main.FixUFOScene2.activeSelf);
		Assert.Equal(4, Play.Lines.Count(l => l.StartsWith("sound thunder")));
		Assert.All(move.UFO_Parts, p => Assert.Same(main.GameScene.transform, p.parent));
		Assert.True(move.Smoke[0].activeSelf && move.Smoke[1].activeSelf);
		Assert.Equal(4, Play.Children(Play.Child(main.GameScene, "Clouds")).Count(c => !c.gameObject.activeSelf));

		FixUFO2 crash = FixUFO2.inst;
		Assert.Equal("SmartBanner TopCenter", AdMobAndroid.banner);
		Assert.Equal("sound mod_bgm", Play.Lines.Last());
		Assert.Same(crash.transform, main.FixRobot.parent);
		Assert.All(Play.Children(crash.Ship_Fin), s => Assert.True(s.gameObject.activeSelf));
		UFOAttachItem fin = Play.Child(main.FixUFOScene2, "Fins").GetChild(0).GetComponent<UFOAttachItem>();
		// Fins start at one of four x slots, below the ship between y -17 and -11.
		Assert.Contains(fin.transform.localPosition.x, new[] { -18f, -9f, 0f, 9f });
		Assert.InRange(fin.transform.localPosition.y, -17, -11);
		Vector3 home = fin.transform.position;
		// A drop far from the target sends the fin back home.
		Play.Drag(home, new Vector3(20, 15, 0));
		Assert.Equal(home, fin.transform.position);
		// A drop 3 units below the target attaches it there, with z taken through pZ(-10), and
		// hides the target.
		Play.Drag(home, fin.target.position - Vector3.up * 3f);
		Assert.False(fin.target.gameObject.activeSelf);
		Assert.Equal(fin.target.position.pZ(-10), fin.transform.position);
		Assert.Equal("sound fin_attach", Play.Lines.Last());

		// Play.FixFins makes three passes over the fins whose targets still show; the four clouds
		// already hit stay hidden when the flight resumes.
		Play.FixFins();
		Assert.True(main.GameScene.activeSelf);
		Assert.True(crash.BodyLight.activeSelf);
		Assert.Equal(4, Play.Children(Play.Child(main.GameScene, "Clouds")).Count(c => !c.gameObject.activeSelf));
		Play.Fly();
		Assert.True(main.EndingScene.activeSelf);
		Assert.Equal(2, main.UFOState);
	}

	[Fact]
	public void EndingShowsTheRobotAndPostcardThenStartsANewRound()
	{
		MainManager main = Play.Start();
		Play.ToEnding();
		EndingManager ending = main.EndingScene.GetComponent<EndingManager>();
		Assert.True(main.SpaceBG.activeSelf);
		Assert.Same(ending.EndingUFO, main.FixRobot.parent);
		// Only the third ship state is shown in the ending.
		Assert.Equal(new[] { false, false, true }, ending.UFOState.Select(s => s.activeSelf));
		Play.Wait(3f);
		Assert.Same(ending.PostCard.transform, main.FixRobot.parent);
		Assert.True(ending.PostCard.GetComponent<InterActionController>().isPlay);
		// The postcard sound comes between 3 s and 4 s, and the go-title button appears a second
		// later.
		Assert.DoesNotContain("sound postcard", Play.Lines);
		Play.Wait(1f);
		Assert.Equal("sound postcard", Play.Lines.Last());
		Assert.False(ending.Btn_GoTitle.activeSelf);
		Play.Wait(1f);
		Assert.True(ending.Btn_GoTitle.activeSelf);
		Assert.Equal("SmartBanner TopCenter", AdMobAndroid.banner);
		Assert.StartsWith("sound robot_voice", Play.Lines.Last());
		Assert.Equal("eye3", main.Eye0.clipName);

		bool[] collected = { DecoManager.inst.Deco1, DecoManager.inst.Deco2, DecoManager.inst.Deco3 };
		// Ending decorations show exactly the ones collected during the flight.
		Assert.Equal(collected, new[] { ending.Deco1, ending.Deco2, ending.Deco3 }.Select(d => d.activeSelf));
		// Going to the title resets the robot to an empty, unscaled figure with two variants in
		// each slot, and clears the ship state, the cloud flag and the collected decorations.
		Play.Tap(ending.Btn_GoTitle.transform);
		Assert.True(main.PrologScene.activeSelf);
		Assert.False(main.EndingScene.activeSelf);
		Assert.Same(main.FixScene.transform, main.FixRobot.parent);
		Assert.Equal(Vector3.one, main.FixRobot.localScale);
		Assert.Equal(0, main.FixRobot.childCount);
		Assert.All(Play.Slots, s => Assert.Equal(2, s.childCount));
		Assert.Equal(0, main.UFOState);
		Assert.False(main.InitCloud);
		Assert.False(DecoManager.inst.Deco1 || DecoManager.inst.Deco2 || DecoManager.inst.Deco3);
		Assert.All(DecoManager.inst.DecoItem, d => Assert.True(d.gameObject.activeSelf));

		Play.Wait(7.5f);
		// After the prologue the first child of each slot is the variant shown.
		Assert.All(Play.Slots, s => Assert.Same(s.GetChild(0), Play.Variant(s)));
		// The repair of the new round starts with its ship back in place.
		Play.Assemble(Play.Search());
		Play.Feed();
		Play.Tap(Play.Fix.Btn_FIX);
		// The new round's repair starts with the ship at (0, 0, 150) and the wall idle, not where
		// the previous launch left them.
		Assert.Equal(new Vector3(0, 0, 150), FixUFOManager.inst.tUFO.transform.position);
		Assert.False(FixUFOManager.inst.Wall_left.isPlay);
	}

	[Fact]
	public void VoiceIsRecordedAndPlayedBackHigher()
	{
		MainManager main = Play.Start();
		Play.ToEnding();
		Play.Wait(5.5f);
		AudioTest recorder = Play.Child(main.EndingScene, "Recorder").GetComponent<AudioTest>();
		// Six seconds of a sine wave at 44100 Hz feed the fake microphone.
		Microphone.source = Enumerable.Range(0, 44100 * 6).Select(i => (float)System.Math.Sin(i * 0.05)).ToArray();
		Microphone.sourceFrequency = 44100;
		// The phone's microphone goes by a name of its own.
		Microphone.devices = new[] { "Headset Microphone" };
		Play.Tap(recorder.Btn_Rec.transform);
		Assert.False(recorder.Btn_Rec.activeSelf);
		Assert.False(main.audio.isPlaying);
		Play.Wait(2.5f);
		// The time bar reads 0.5 after 2.5 s of recording and again after 2.5 s of playback, then
		// 0 once playback has run about 5 s.
		Assert.Equal(0.5f, recorder.micTimeClipped.ClipRect.height, 1);
		Play.Wait(2.55f);
		Assert.True(main.audio.isPlaying);
		Assert.True(main.Hand_Left.isPlay || main.Hand_Right.isPlay);
		string played = Play.Lines.Last();
		Assert.StartsWith("sound test pitch ", played);
		// The pitch is read after the 17-character prefix with the invariant culture, so the
		// decimal point parses under any locale.
		Assert.InRange(float.Parse(played.Substring(17), System.Globalization.CultureInfo.InvariantCulture), 1.6f, 2.0f);
		float[] data = new float[100];
		recorder.playClip.GetData(data, 1000);
		// Samples 1000 to 1099 of the clip equal the source, so the recording is stored unchanged
		// and only playback raises the pitch.
		Assert.Equal(Microphone.source.Skip(1000).Take(100), data);
		Play.Wait(2.5f);
		Assert.Equal(0.5f, recorder.micTimeClipped.ClipRect.height, 1);
		Play.Wait(2.55f);
		Assert.Equal(0f, recorder.micTimeClipped.ClipRect.height);
		Assert.True(recorder.Btn_Rec.activeSelf);
		Assert.False(main.Hand_Left.isPlay || main.Hand_Right.isPlay);

		// Leaving the scene stops a recording under way.
		Play.Tap(recorder.Btn_Rec.transform);
		main.EndingScene.SetActive(false);
		main.EndingScene.SetActive(true);
		Play.Wait(5.5f);
		// No test sound appears in the last three log lines, and the record button is back.
		Assert.DoesNotContain("sound test", Play.Lines.Skip(Play.Lines.Count - 3));
		Assert.True(recorder.Btn_Rec.activeSelf);
	}
}
