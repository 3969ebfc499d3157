/*
 * Plays through the repair scene: the entrance pan and variant placement, searching hiding spots
 * and props, the guide's outlines, snapping parts onto them, feeding until the robot thanks, and
 * the fix button that leads on to the UFO scene. Every test starts with Play.Start and
 * Play.ToFixScene. The tests then drive the pointer with Play's Down, Up, Tap and Drag and advance
 * time with Play.Wait. Later tests reach their starting state through Play.Search, Play.Assemble
 * and Play.Feed instead of repeating the steps that earlier tests check one by one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FixSceneTests
{
	[Fact]
	public void EnteringPansThenShowsTheNextVariantsAtShuffledSpots()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Assert.True(main.SkyBG.activeSelf);
		// Entering the scene leaves the fix background music as the latest log line.
		Assert.Equal("sound fix_bgm", Play.Lines.Last());
		Play.Wait(1f);
		// During the pan, which ends between 1 s and 2.2 s, the robot is hidden and a banner is
		// up; after the pan the robot shows and the banner is gone.
		Assert.False(Play.Fix.Robot.gameObject.activeSelf);
		Assert.NotNull(AdMobAndroid.banner);
		Play.Wait(1.2f);
		Assert.True(Play.Fix.Robot.gameObject.activeSelf);
		Assert.Null(AdMobAndroid.banner);
		Vector3[] spots = Play.Fix.HidePos.Select(h => h.position).ToArray();
		foreach (Transform slot in Play.Slots)
		{
			Transform variant = Play.Variant(slot);
			// Each slot's chosen variant is its second child, and the count saved under the slot's
			// name is 1.
			Assert.Equal(1, System.Array.IndexOf(Play.Children(slot), variant));
			Assert.Equal(1, PlayerPrefs.GetInt(slot.name));
			Assert.Equal("Robot", variant.tag);
			// Hidden variants are tagged Robot and shown at scale 0.7.
			Assert.Equal(0.7f, variant.localScale.x);
			Assert.Contains(variant.position, spots);
		}
		// The five slots sit at five different spots.
		Assert.Equal(5, Play.Slots.Select(s => Play.Variant(s).position).Distinct().Count());

		// The next run goes on from the saved count.
		Host.LoadLevel("monster");
		Play.ToFixScene();
		Play.Wait(2.2f);
		// On the next run each slot's first child is chosen, so the choice follows the count saved
		// by the previous run.
		Assert.All(Play.Slots, slot => Assert.Same(Play.Children(slot)[0], Play.Variant(slot)));
	}

	[Fact]
	public void HoldingSearchesLeavesPropsAndHidingSpots()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Transform leafSpot = Play.Fix.HidePos[4], propSpot = Play.Fix.HidePos[1];
		// The leaf animator is the Leaf child standing at the same x as the leaf spot.
		tk2dSpriteAnimator leaf = Play.Children(main.FixScene.transform).First(t => t.name == "Leaf" && t.position.x == leafSpot.position.x).GetComponent<tk2dSpriteAnimator>();
		Transform prop = Play.Child(main.FixScene, "Rock");
		Vector3 propHome = prop.position;
		// Not during the pan.
		Play.Down(leafSpot.position);
		Play.Up();
		Assert.False(leaf.Playing);
		Play.Wait(2.2f);
		// This is the variant hidden under the leaf spot, found by its position.
		Transform hidden = Play.Slots.Select(Play.Variant).First(v => v.position == leafSpot.position);

		Play.Down(leafSpot.position);
		// Once found, the variant loses the Robot tag, grows from 0.7 to full scale and is put at
		// z 100.
		Assert.Equal("Untagged", hidden.tag);
		Assert.Equal(Vector3.one, hidden.localScale);
		Assert.Equal(100f, hidden.position.z);
		Assert.True(RecycleManager.inst.SuchEffect[0].activeSelf);
		// The last two log lines are the leaf sound and then the search sound.
		Assert.Equal(new[] { "sound leaf", "sound such" }, Play.Lines.Skip(Play.Lines.Count - 2));
		Assert.True(leaf.Playing);
		Play.Up();
		Play.Wait(1f);
		// A second after release, the variant has dropped to the ground row at y −16.
		Assert.Equal(-16f, hidden.position.y);

		// A prop slides aside while held, and back half a second after; released on it, at once.
		Play.Down(propSpot.position);
		Play.Wait(0.4f);
		Assert.True(prop.position.x < propHome.x - 2);
		// A Down elsewhere with no Up moves the held pointer off the prop. The prop stays aside
		// for 0.3 s and is home by 0.9 s.
		Play.Down(new Vector3(-30, -18, 0));
		Play.Wait(0.3f);
		Assert.True(prop.position.x < propHome.x - 2);
		Play.Wait(0.6f);
		Assert.Equal(propHome.x, prop.position.x, 3);
		Play.Up();
		// Released after 0.1 s, the prop is home 0.35 s later.
		Play.Down(propSpot.position);
		Play.Wait(0.1f);
		Play.Up();
		Play.Wait(0.35f);
		Assert.Equal(propHome.x, prop.position.x, 3);

		// A drink is pulled only once feeding has started.
		Transform drink = Play.Drinks[2].transform;
		// While b_EatObject is unset, searching leaves the drink tagged Eat; once it is set, the
		// same search makes the drink Untagged.
		Play.Down(leafSpot.position);
		Play.Up();
		Assert.Equal("Eat", drink.tag);
		Play.Fix.b_EatObject = true;
		Play.Down(leafSpot.position);
		Play.Up();
		Assert.Equal("Untagged", drink.tag);
	}

	[Fact]
	public void GuideShowsTheChosenOutlinesAndCloses()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		FixManager fix = Play.Fix;
		// A tap during the pan does not open the guide.
		Play.Tap(fix.Menual);
		Assert.False(fix.Monster_Menual.gameObject.activeSelf);
		Play.Wait(2.2f);
		// After the pan the guide button plays, and a tap stops it and opens the guide.
		Assert.True(fix.Menual.isPlay);
		Play.Tap(fix.Menual);
		Assert.False(fix.Menual.isPlay);
		Assert.True(fix.Monster_Menual.gameObject.activeSelf);
		Play.Wait(0.25f);
		// The outline robot appears between 0.25 s and 0.35 s after the guide opens.
		Assert.False(fix.Shadow_Robot.activeSelf);
		Play.Wait(0.1f);
		Assert.True(fix.Shadow_Robot.activeSelf);
		ShadowParts shadow = fix.Shadow_Robot.GetComponent<ShadowParts>();
		// The outline sprites share sprite ids with the chosen variants, so the guide shows the
		// parts actually placed.
		Assert.Equal(Play.Variant(main.Body).GetComponent<tk2dSprite>().spriteId, shadow.S_BODY.spriteId);
		Assert.Equal(Play.Variant(main.ArmLeft).FindChild("arm").FindChild("hand").GetComponent<tk2dSprite>().spriteId, shadow.S_ARM_LEFT_HAND.spriteId);
		Assert.Equal(Play.Variant(main.Head).FindChild("Head_1").GetComponent<tk2dSprite>().spriteId, shadow.S_HEAD1.spriteId);

		Play.Wait(0.5f);
		// Btn_X closes the guide and its outlines and sets the guide button playing again.
		Play.Tap(fix.Monster_Menual.transform.FindChild("Btn_X"));
		Assert.False(fix.Shadow_Robot.activeSelf);
		Assert.False(fix.Monster_Menual.gameObject.activeSelf);
		Assert.True(fix.Menual.isPlay);
	}

	[Fact]
	public void PartsSnapOntoTheirOutlinesThenFeedingOpens()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Transform[] parts = Play.Search();
		FixManager fix = Play.Fix;
		Play.Tap(fix.Menual);
		Play.Wait(0.5f);
		ShadowParts shadow = fix.Shadow_Robot.GetComponent<ShadowParts>();

		// Dropped away from its outline a part falls back to the ground.
		Transform foot = parts[4];
		// Dropped at (−8, 10), the foot falls back to y −16 and stays under main.Foot.
		Play.Drag(foot.position, new Vector3(-8, 10, 0));
		Play.Wait(1f);
		Assert.Equal(-16f, foot.position.y);
		Assert.Same(main.Foot, foot.parent);

		Transform outline = foot.GetComponent<AttachItem>().target;
		// Dropped 3 units below its outline, the part snaps on: it is reparented to Robot_FIX,
		// moved to outline.position.pZ(-10), the outline is hidden and the attach sound plays.
		Play.Drag(foot.position, outline.position - Vector3.up * 3f);
		Assert.Same(fix.Robot_FIX, foot.parent);
		Assert.Equal(outline.position.pZ(-10), foot.position);
		Assert.False(outline.gameObject.activeSelf);
		Assert.Equal("sound attach", Play.Lines.Last());
		// The snap effect shows for less than 1.5 s, and the mouth stays hidden while parts are
		// still missing.
		Assert.True(shadow.E_Foot[0].activeSelf);
		Play.Wait(1.5f);
		Assert.False(shadow.E_Foot[0].activeSelf);
		Assert.False(fix.mouse.activeSelf);

		// Attaching the other four parts opens feeding: the mouth is shown, b_EatObject is set,
		// the eye plays eye2, and exactly one of the two arms moves.
		foreach (Transform part in parts.Take(4)) Play.Drag(part.position, part.GetComponent<AttachItem>().target.position - Vector3.up * 3f);
		Assert.True(fix.mouse.activeSelf);
		Assert.True(fix.b_EatObject);
		Assert.Equal("eye2", main.Eye0.clipName);
		Assert.True(main.Hand_Left.isPlay ^ main.Hand_Right.isPlay);
		// The hungry sound plays once right away and again within 5.1 s.
		Assert.Equal(1, Play.Count("sound hungry"));
		Play.Wait(5.1f);
		Assert.Equal(2, Play.Count("sound hungry"));
		Assert.Equal(50f, fix.Monster_Menual.transform.localPosition.x);
	}

	[Fact]
	public void FeedingFillsTheGaugeThenTheRobotThanks()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Play.Assemble(Play.Search());
		FixManager fix = Play.Fix;
		EatItem[] drinks = Play.Drinks;
		Assert.Equal(3, drinks.Length);
		tk2dClippedSprite gauge = fix.Robot_FIX.FindChild("Body").FindChild("energe").GetComponent<tk2dClippedSprite>();
		// The drop point is 5 units below the mouth object.
		Vector3 mouth = fix.mouse.transform.position - Vector3.up * 5f;

		EatItem can = drinks[0];
		// Down on the can and then Down at the mouth, with no Up in between, carries the can
		// there.
		Play.Down(can.transform.position);
		Play.Down(mouth);
		Assert.True(fix.EatEff[0].activeSelf);
		Assert.Equal("eye3", main.Eye0.clipName);
		Play.Up();
		// A quick drop gives 0.09 energy, which the gauge shows as its clip height.
		Assert.Equal(0.09f, EatManager.inst.EnergeValue, 4);
		Assert.Equal(0.09f, gauge.ClipRect.height, 4);
		Assert.Equal("can02", can.GetComponent<tk2dSprite>().Collection.spriteNames[can.GetComponent<tk2dSprite>().spriteId]);
		Assert.Contains(Play.Lines, l => l.StartsWith("sound can"));
		InterActionController happy = main.FixRobot.GetComponent<InterActionController>();
		Assert.True(happy.isPlay);
		Play.Wait(0.8f);
		Assert.False(happy.isPlay);
		// The can drops back to the ground once the happy move ends.
		Assert.Equal(-16f, can.transform.position.y);

		// Held at the mouth for 2.6 s, the can is used up and energy reaches 0.36, which is 0.27
		// above the quick drop.
		Play.Drag(can.transform.position, mouth, 2.6f);
		Assert.False(can.gameObject.activeSelf);
		Assert.Equal(0.36f, EatManager.inst.EnergeValue, 4);

		Play.Down(drinks[2].transform.position);
		Play.Up();
		Play.Drag(drinks[1].transform.position, mouth, 3.3f);
		Play.Drag(drinks[2].transform.position, mouth, 3.3f);
		Assert.False(fix.mouse.activeSelf);
		// Two more 3.3 s drinks add 0.36 each, bringing energy to 0.36 + 0.72 = 1.08, and the
		// mouth closes.
		Assert.Equal(1.08f, EatManager.inst.EnergeValue, 4);
		int hungry = Play.Count("sound hungry");
		// The robot thanks with one of two sounds.
		Assert.Contains(Play.Lines.Last(), new[] { "sound thankyou0", "sound thankyou1" });
		Play.Wait(1.5f);
		Assert.True(main.Head_1.isPlay);
		// The robot's collider is off after the thanks and back on by 2.6 s, with no new hungry
		// sound in between.
		Assert.False(fix.Robot_FIX.collider.enabled);
		Play.Wait(1.1f);
		Assert.True(fix.Robot_FIX.collider.enabled);
		Assert.Equal(hungry, Play.Count("sound hungry"));
		Play.Wait(0.6f);
		// By 3.2 s after the thanks, the fix button has reached x 28.
		Assert.Equal(28f, fix.Btn_FIX.transform.position.x);

		Play.Tap(fix.Robot_FIX);
		Assert.StartsWith("sound thankyou", Play.Lines.Last());
	}

	[Fact]
	public void FixButtonOpensTheRepairOnlyAfterTheThanks()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Play.Assemble(Play.Search());
		FixManager fix = Play.Fix;
		// The button is placed where the previous test saw it end up, so the tap also lands on it
		// before feeding.
		fix.Btn_FIX.transform.position = new Vector3(28, -14, 100);
		Play.Tap(fix.Btn_FIX);
		// Before feeding, the tap leaves the scene as it is; after Play.Feed, the same tap opens
		// the UFO scene and moves the robot under it.
		Assert.True(main.FixScene.activeSelf);
		Play.Feed();
		Play.Tap(fix.Btn_FIX);
		Assert.False(main.FixScene.activeSelf);
		Assert.True(main.FixUFOScene.activeSelf);
		Assert.Same(main.FixUFOScene.transform, main.FixRobot.parent);
	}
}
