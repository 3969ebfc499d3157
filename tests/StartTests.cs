using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleToFixScene()
	{
		MainManager main = Play.Start();
		Play.Wait(1.2f);
		Play.Tap(main.Title.GetComponent<TitleManager>().Btn.transform);
		Assert.True(main.PrologScene.activeSelf);
		Play.Wait(5.5f);
		Assert.True(main.FixScene.activeSelf);
	}
}
