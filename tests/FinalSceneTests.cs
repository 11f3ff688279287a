/*
 * Plays the final scene (level 6) through its UIRootScene6 messages: saving the photo, rating, and
 * going home. Saving needs the cameraPhoto camera. With it, a PNG lands in persistentDataPath and
 * the info pop-up says so. Without it, no file is written and the pop-up reports the failure.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FinalSceneTests : ScenePlayTest
{
	static UIRootScene6 FinalScene(bool withPhotoCamera)
	{
		TextPopUpPrefab("popUpInfo");
		UIRootScene6 final = (UIRootScene6)Scene(typeof(UIRootScene6), 6);
		if (withPhotoCamera) final.cameraPhoto = Make("cameraFoto", typeof(Camera)).GetComponent<Camera>();
		return final;
	}

	[Fact]
	public void SavePhotoWritesAPngAndSaysItWasSaved()
	{
		FinalScene(true).SendMessage("saveImage");
		string[] photos = Directory.GetFiles(Application.persistentDataPath, "screen_1080x1920_*.png");
		byte[] png = File.ReadAllBytes(Assert.Single(photos));
		// Only the first four bytes of the PNG signature are compared. That proves the file is a
		// PNG without checking any pixels.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
		Assert.Equal("Image saved, look for it in your gallery.", PopUpText("popUpInfo"));
	}

	[Fact]
	public void SavePhotoThatCannotBeTakenSaysItFailed()
	{
		FinalScene(false).SendMessage("saveImage");
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.png"));
		Assert.Equal("The image could not be saved.", PopUpText("popUpInfo"));
	}

	[Fact]
	public void RateOpensTheStorePageAndHomeAsksFirst()
	{
		TextPopUpPrefab("popUpHome");
		UIRootScene6 final = FinalScene(true);
		final.SendMessage("createRate");
		Assert.True(Logged("Application.OpenURL: https://play.google.com/store/apps/details?id="));
		final.SendMessage("backHome");
		Assert.Equal("Do you want to go back home?", PopUpText("popUpHome"));
		// Home only opens the confirmation pop-up, so the level stays 6 until the player answers.
		Assert.Equal(6, Application.loadedLevel);
	}
}
