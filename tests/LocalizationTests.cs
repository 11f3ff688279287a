using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
	[Theory]
	[InlineData(SystemLanguage.Spanish, "store", "Tienda")]
	[InlineData(SystemLanguage.French, "purcharse_done", "Achat effectué. Merci !")]
	[InlineData(SystemLanguage.Japanese, "image_saved", "画像を保存しました。ギャラリーで見てね！")]
	public void J14_TextsComeInTheDeviceLanguage(SystemLanguage device, string key, string text)
	{
		EngineHost.Language = device;
		Assert.Equal(text, LocalizationManager.getInstance().GetText(key));
	}

	[Theory]
	[InlineData(SystemLanguage.Portuguese, "store", "Store")]
	[InlineData(SystemLanguage.Spanish, "image_saved", "Imagen guardada, búscala en tu galería.")]
	[InlineData(SystemLanguage.English, "no_such_text", "no_such_text")]
	public void AnUnknownLanguageReadsEnglishQuotedCommasStayAndAMissingKeyShowsItself(SystemLanguage device, string key, string text)
	{
		EngineHost.Language = device;
		Assert.Equal(text, LocalizationManager.getInstance().GetText(key));
	}
}
