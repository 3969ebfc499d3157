/*
 * Checks the opening from a fresh load: the title's beep cycle and start button, then the prologue
 * flight that hands over to the fix scene. Both tests read states after fixed waits, so they pin
 * these scenes' timings.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleBeepsShowsStartAndOpensPrologue()
	{
		MainManager main = Play.Start();
		TitleManager title = main.Title.GetComponent<TitleManager>();
		Assert.Equal("sound title_bgm", Play.Lines[Play.Lines.Count - 1]);
		// The beep plays by 0.3 s and stops by 0.5 s, and the button shows only after the second
		// beep, between 0.85 s and 1.05 s.
		Play.Wait(0.3f);
		Assert.True(title.UFO_beep.isPlaying);
		Play.Wait(0.2f);
		Assert.False(title.UFO_beep.isPlaying);
		Play.Wait(0.35f);
		Assert.False(title.Btn.activeSelf);
		Assert.Equal(1, Play.Count("sound ufo_beep"));
		Play.Wait(0.2f);
		Assert.True(title.Btn.activeSelf);
		Assert.Equal(2, Play.Count("sound ufo_beep"));

		Play.Tap(title.Btn.transform);
		Assert.False(main.Title.activeSelf);
		Assert.True(main.PrologScene.activeSelf);
		Assert.Equal("SmartBanner TopCenter", AdMobAndroid.banner);
	}

	[Fact]
	public void PrologueFliesTowardEarthThenOpensFixScene()
	{
		MainManager main = Play.Start();
		Play.Wait(1.2f);
		Play.Tap(main.Title.GetComponent<TitleManager>().Btn.transform);
		UFO ufo = Play.Child(main.PrologScene, "UFO").GetComponent<UFO>();
		Assert.True(main.SpaceBG.activeSelf);
		Assert.Equal(1, Play.Count("sound title_bgm"));
		// The ship shrinks toward Earth, emits particles briefly near 4.4 s, and the fix scene
		// with the sky replaces space by about 5.1 s.
		Play.Wait(2f);
		float scale = ufo.transform.localScale.x;
		Assert.InRange(scale, 0.3f, 0.95f);
		Play.Wait(2.4f);
		Assert.True(ufo.transform.localScale.x < scale);
		Assert.True(ufo.UFOParticle.emit);
		Play.Wait(0.2f);
		Assert.False(ufo.UFOParticle.emit);
		Assert.False(main.FixScene.activeSelf);
		Play.Wait(0.5f);
		Assert.True(main.FixScene.activeSelf);
		Assert.True(main.SkyBG.activeSelf);
		Assert.False(main.SpaceBG.activeSelf);
		Assert.False(main.PrologScene.activeSelf);
	}
}
