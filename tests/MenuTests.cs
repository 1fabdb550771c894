using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensFadingInWithTextsAndMusic()
	{
		Player.Start();
		Assert.Equal("Play", TextOf("txtPlay"));
		Assert.Null(Named("Continue"));
		Assert.True(Logged("music: menu music (loop)"));
		Do("wait 1.2");
		Assert.Null(Named("Fade"));
	}
}
