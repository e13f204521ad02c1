using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstRunOffersLanguageThenSavesItAndReachesTheMenu()
	{
		Start(0);
		Host.Run(2.5f);
		Assert.True(Drew("studioLogo"));
		Host.Run(6);
		Click("PORTUGUÊS");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(4, PlayerPrefs.GetInt("currentResolution"));
		Host.Run(2);
		Assert.True(Drew("saveTexture1"));
		Host.Run(8.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drew("NOVO JOGO"));
	}
}
