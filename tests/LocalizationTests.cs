/*
 * Checks that LocalizationManager.GetText answers in the language EngineHost reports, that
 * Portuguese falls back to English, that a Spanish text keeps its comma, and that a missing key
 * returns the key itself.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
	[Fact]
	public void TextsComeInTheDeviceLanguage()
	{
		// The language is set before getInstance, so whichever language the instance uses at
		// lookup is French.
		EngineHost.Language = SystemLanguage.French;
		Assert.Equal("Achat effectué. Merci !", LocalizationManager.getInstance().GetText("purcharse_done"));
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
