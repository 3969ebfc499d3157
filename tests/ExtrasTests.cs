/*
 * Covers the pieces around the game itself: the back-key quit dialog and localized strings, ad
 * banners and the AdFresca setup, the demo controllers, scatter placement of parts, robot moves,
 * and the scenery. The tests run the game through Play.Start and drive it with Host (key presses,
 * frame steps, level loads) and with Play (waits, scene shortcuts). They then check objects and
 * the log lines in Play.Lines. Scatter and the UFO light body build objects by hand, inactive
 * first, so that their component is enabled only when the object is activated.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtrasTests
{
	[Fact]
	public void BackKeyAsksToQuitInTheSystemLanguage()
	{
		Play.Start();
		// The key press takes effect on the next Step, which puts the dialog line in the log.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal("alert Do you want to quit the game? [Quit] [No]", Play.Lines.Last());
		// Answering No returns true; 1.2 s later the game has not quit and the title button is
		// shown again.
		Assert.True(EtceteraAndroidManager.alertButtonClicked("No"));
		Play.Wait(1.2f);
		Assert.False(Host.quit);
		Assert.True(MainManager.inst.Title.GetComponent<TitleManager>().Btn.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		// Quit takes effect at once, with no Step, and logs quit.
		EtceteraAndroidManager.alertButtonClicked("Quit");
		Assert.True(Host.quit);
		Assert.Equal("quit", Play.Lines.Last());

		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// The current UI culture picks the language: Korean has its own text, and Japanese
			// falls back to the English one.
			CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
			Assert.Equal("종료", StringBag.GetString("END"));
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			Assert.Equal("Quit", StringBag.GetString("END"));
		}
		finally
		{
			// The culture is restored so that later tests see the original one.
			CultureInfo.CurrentUICulture = culture;
		}
		// A key with no entry gives an empty string rather than an error.
		Assert.Equal("", StringBag.GetString("MISSING"));
	}

	[Fact]
	public void BannersComeAndGoThroughARound()
	{
		Play.Start();
		Play.ToEnding();
		Play.Wait(5.5f);
		// Keeps only the banner lines. A removal becomes removed, and any other line drops its
		// 7-character prefix, so banner SmartBanner TopCenter becomes SmartBanner TopCenter.
		string[] banners = Play.Lines.Where(l => l.StartsWith("banner")).Select(l => l.StartsWith("banner removed") ? "removed" : l.Substring(7)).ToArray();
		string top = "SmartBanner TopCenter", bottom = "SmartBanner BottomCenter", gone = "removed";
		// Banners are placed and removed in turn, at top and bottom, ending with a top banner
		// still shown.
		Assert.Equal(new[] { top, gone, top, gone, bottom, gone, top, gone, bottom, gone, top }, banners);
		AdMobPluginManager.CreateAdmobBigSize();
		Assert.Equal("Banner Centered", AdMobAndroid.banner);
	}

	[Fact]
	public void AdFrescaStartsOnceAndKeepsItsKeyFileAndManifest()
	{
		Play.Start();
		Assert.True(AdFrescaManager.isInit);
		AdFrescaManager.isInit = false;
		Host.LoadLevel("monster");
		Host.LoadLevel("monster");
		// Across the start and the two loads, with isInit cleared in between, the log holds
		// exactly one key-loaded line.
		Assert.Equal(1, Play.Lines.Count(l => l.StartsWith(">>// AdFresca Api key loaded")));
		// These calls only need to run without throwing, and the test device id comes back empty.
		AdFresca.init("key");
		AdFresca.startSession();
		AdFresca.loadAd(1);
		AdFresca.setIsInAppPurchasedUser(true);
		AdFresca.setCustomParameter(0, true);
		Assert.Equal("", AdFresca.getTestDeviceId());

		string keys = Path.Combine(Application.dataPath, "Resources", "AdFresca");
		string plugins = Path.Combine(Application.dataPath, "Plugins");
		try
		{
			// The key folder is deleted first, so SaveXmlFile must create it.
			if (Directory.Exists(keys)) Directory.Delete(keys, true);
			AdFrescaXml.SaveXmlFile("ios-key", "android-key");
			// Getkey reads each platform's key back by the names IOS and ANDROID.
			Assert.Equal("ios-key", AdFrescaXml.Getkey("IOS"));
			Assert.Equal("android-key", AdFrescaXml.Getkey("ANDROID"));

			Directory.CreateDirectory(Path.Combine(plugins, "_AdFresca"));
			// A stale manifest is put in place so the test can see CreateManifest replace it
			// rather than keep it.
			File.WriteAllText(Path.Combine(plugins, "_AdFresca", "Manifest.xml"), "older");
			AdFrescaXml.CreateManifest();
			string manifest = File.ReadAllText(Path.Combine(plugins, "_AdFresca", "Manifest.xml"));
			Assert.DoesNotContain("older", manifest);
			Assert.Contains("<activity android:name=\"com.adfresca.AdFrescaActivity\">", manifest);
			Assert.Contains("org.openudid.OpenUDID_service", manifest);
			Assert.Contains("android.permission.INTERNET", manifest);
		}
		finally
		{
			// Both folders are removed, so no files stay under Application.dataPath after the
			// test.
			if (Directory.Exists(keys)) Directory.Delete(keys, true);
			if (Directory.Exists(plugins)) Directory.Delete(plugins, true);
		}
	}

	[Fact]
	public void ReloadControllerBuildsTheLevelAfresh()
	{
		MainManager first = Play.Start();
		Play.ToFixScene();
		AndroidQuitMessage quit = AndroidQuitMessage.inst;
		// SendMessage runs the controller's Reload, and a single Step then brings the level back
		// to its title.
		new GameObject("Reload").AddComponent<tk2dDemoReloadController>().gameObject.SendMessage("Reload");
		Host.Step();
		Assert.True(first == null);
		Assert.True(MainManager.inst.Title.activeSelf);
		Assert.False(MainManager.inst.FixScene.activeSelf);
		Assert.Same(quit, AndroidQuitMessage.inst);
	}

	[Fact]
	public void DemoButtonSpinsAboutTheUpAxis()
	{
		Play.Start();
		GameObject go = new GameObject("Spinner");
		go.AddComponent<tk2dDemoButtonController>();
		go.SendMessage("SpinLeft");
		Play.Wait(1f);
		// Spinning left for 1 s gives 4 degrees about y.
		Assert.Equal(4f, go.transform.localEulerAngles.y, 2);
		go.SendMessage("SpinRight");
		Play.Wait(2f);
		// Then 2 s to the right takes it back 8 degrees, to −4, which localEulerAngles reads as
		// 356; stopping keeps it there.
		Assert.Equal(356f, go.transform.localEulerAngles.y, 2);
		go.SendMessage("StopSpinning");
		Play.Wait(1f);
		Assert.Equal(356f, go.transform.localEulerAngles.y, 2);
	}

	// Hosts a scatter component over five parts, as the engine enables it.
	static Transform[] Scatter<T>(string field) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The object is made inactive first, so AddComponent does not enable the component before
		// its field is set.
		go.SetActive(false);
		Transform[] parts = Enumerable.Range(0, 5).Select(i => new GameObject("Part" + i).transform).ToArray();
		foreach (Transform p in parts) p.parent = go.transform;
		// The parts array is set by reflection, since each scatter type stores it in a field of a
		// different name.
		typeof(T).GetField(field).SetValue(go.AddComponent<T>(), parts);
		// The object is activated, deactivated and activated again, so the result checked is the
		// one after a second enable.
		go.SetActive(true);
		go.SetActive(false);
		go.SetActive(true);
		return parts;
	}

	[Fact]
	public void ScatterKeepsThreePartsAlongTheBottom()
	{
		Play.Start(7);
		float screenX = MainManager.inst.ScreenX;
		Transform[][] kept =
		{
			Scatter<ARM_LEFT>("ARM_LEFTCOUNT"), Scatter<ARM_RIGHT>("ARM_RIGHTCOUNT"), Scatter<BODY>("BODYCOUNT"),
			Scatter<FOOT>("FOOTCOUNT"), Scatter<HEAD>("HEADCOUNT"), Scatter<Parts>("PartsCOUNT")
		};
		foreach (Transform[] parts in kept)
		{
			// Every scatter type must leave three of its five parts shown, inside ±screenX and on
			// one of the two ground rows, y −17 or −16.
			Transform[] shown = parts.Where(p => p.gameObject.activeSelf).ToArray();
			Assert.Equal(3, shown.Length);
			Assert.All(shown, p => Assert.InRange(p.position.x, -screenX, screenX));
			Assert.All(shown, p => Assert.Contains(p.position.y, new[] { -17f, -16f }));
		}
		// Parts is held to a narrower band, and for all five parts, shown or not: if screenX were
		// 30, the bound would be 2 × round(10) = 20.
		Assert.All(kept[5], p => Assert.InRange(p.position.x, -2 * Mathf.Round(screenX / 3), 2 * Mathf.Round(screenX / 3)));

		// Robot placement puts all five parts on a ground row, each at its own x.
		Transform[] placed = Scatter<Robot>("RobotPosition");
		Assert.All(placed, p => Assert.Contains(p.position.y, new[] { -17f, -16f }));
		Assert.Equal(5, placed.Select(p => p.position.x).Distinct().Count());
	}

	[Fact]
	public void RobotMovesRunOnTheAssembledRobot()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		Play.Assemble(Play.Search());
		// Stopped first, so the only moves playing are the ones EndingAction starts.
		main.ActionStop();
		main.gameObject.SendMessage("EndingAction");
		Assert.True(main.Head_1.isPlay && main.Hand_Left.isPlay && main.Hand_Right_Hand.isPlay);
		// HandUp stops the left arm and hand and leaves the right arm moving.
		main.gameObject.SendMessage("HandUp");
		Assert.False(main.Hand_Left.isPlay || main.Hand_Left_Hand.isPlay);
		Assert.True(main.Hand_Right.isPlay);

		main.ActionStop();
		// The arm angles are set by hand away from rest, so the init moves have something to undo.
		main.Hand_Left.transform.localEulerAngles = new Vector3(0, 0, 40);
		main.Hand_Left_Hand.transform.localEulerAngles = new Vector3(0, 0, 30);
		main.Hand_Right.transform.localEulerAngles = new Vector3(0, 0, 300);
		main.Hand_Right_Hand.transform.localEulerAngles = new Vector3(0, 0, 20);
		main.gameObject.SendMessage("ArmLeftInit");
		main.gameObject.SendMessage("ArmRightInit");
		Play.Wait(0.25f);
		foreach (InterActionController part in new[] { main.Hand_Left, main.Hand_Left_Hand, main.Hand_Right, main.Hand_Right_Hand })
		{
			Assert.False(part.isPlay);
			float z = part.transform.localEulerAngles.z;
			// Euler angles lie in [0, 360), so a rest angle of 0 may read just under 360; the
			// check accepts both ends.
			Assert.True(z < 0.01f || z > 359.99f, part.name + " at " + z);
		}
	}

	[Fact]
	public void SceneryScrollsPlacesStarsAndLightsInTurn()
	{
		MainManager main = Play.Start();
		Play.ToFixScene();
		BG_Offset sky = main.SkyBG.GetComponent<BG_Offset>();
		Play.Wait(5f);
		float offset = sky.renderer.material.mainTextureOffset.x;
		Play.Wait(3f);
		// The offset moves 0.3 in 3 s, and by 13 s it is below the 5 s reading.
		Assert.Equal(offset + 0.3f, sky.renderer.material.mainTextureOffset.x, 2);
		Play.Wait(5f);
		Assert.True(sky.renderer.material.mainTextureOffset.x < offset);
		sky.ResetOffset();
		Assert.Equal(0f, sky.renderer.material.mainTextureOffset.x);

		// The corner is the world point at the top right of the screen, and every star must sit
		// within it on both axes.
		Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		foreach (Transform star in main.SpaceBG.GetComponent<StarPos>().BG_Star)
		{
			Assert.InRange(star.localPosition.x, -corner.x, corner.x);
			Assert.InRange(star.localPosition.y, -corner.y, corner.y);
			Assert.InRange(star.localScale.x, 0.25f, 1f);
		}

		GameObject body = new GameObject("Lights");
		// The body is made inactive first, so UFO_Light starts only when the body is activated.
		body.SetActive(false);
		Renderer[] lights = Enumerable.Range(0, 3).Select(i => new GameObject("Light").AddComponent<Renderer>()).ToArray();
		foreach (Renderer light in lights) light.enabled = false;
		body.AddComponent<UFO_Light>().BodyLight = lights;
		body.SetActive(true);
		// The first light is on at once, the second at 0.06 s, and the first again at 0.16 s.
		Assert.Equal(new[] { true, false, false }, lights.Select(l => l.enabled));
		Play.Wait(0.06f);
		Assert.Equal(new[] { false, true, false }, lights.Select(l => l.enabled));
		Play.Wait(0.1f);
		Assert.Equal(new[] { true, false, false }, lights.Select(l => l.enabled));
		// Once the body is deactivated, the lights stay as they were.
		body.SetActive(false);
		Play.Wait(0.1f);
		Assert.Equal(new[] { true, false, false }, lights.Select(l => l.enabled));
	}
}
