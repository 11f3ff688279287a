using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
	[Fact]
	public void J14_TextsComeInTheDeviceLanguage()
	{
		EngineHost.Language = SystemLanguage.Spanish;
		Assert.Equal("Tienda", LocalizationManager.getInstance().GetText("store"));
	}
}
