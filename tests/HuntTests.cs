using UnityEngine;
using Xunit;

public class HuntTests
{
	[Fact]
	public void MenuShowsLevels()
	{
		Play.Start("hunt", "UnlockedLevel2=TRUE");
		string s = Play.Do("click PLAY\nscreen");
		Assert.Contains("button \"2\"", s);
	}
}
