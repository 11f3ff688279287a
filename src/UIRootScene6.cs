/*
 * Saves a picture of what the cameraPhoto camera sees as a PNG file in the app's persistent data
 * folder, then opens a localized "popUpInfo" popup that reports whether the save worked. saveImage
 * sets the file name in _pathImage before calling takeScreenShotFromCamera, which reads that
 * field. Pressing Escape shows the loading view and loads scene index 1, and the home and rate
 * buttons go to the inherited touch handlers.
 */
using UnityEngine;

public class UIRootScene6 : UIManager
{
	public Camera cameraPhoto;
	private int resHeight;
	private int resWidth;

	private string _pathImage;

	
	// Use this for initialization
	void Start ()
	{	
		startedScene();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UIManager.showLodingView();

			Application.LoadLevel (1);
		}
	}

	void OnEnable(){
	}
	
	void OnDisable(){
	}

	public void saveImage(){
		// Only the file-name part of ScreenShotName's result is kept, and takeScreenShotFromCamera
		// joins it to the persistent data folder.
		_pathImage = System.IO.Path.GetFileName(ScreenShotName(Screen.width, Screen.height));
		// Any exception from rendering or writing the file shows the failure popup and returns, so
		// the success popup appears only after the file is written.
		try {
			takeScreenShotFromCamera();
		} catch (System.Exception e) {
			saveImageToPhotoAlbumFailedEvent(e.Message);
			return;
		}
		saveImageToPhotoAlbumSucceededEvent();
	}

	public void sendEmail(){
	}
	
	public void backHome(){
		touchHome();
	}
	
	public void createRate(){

		touchRate();
	}
	
	void mailComposerFinished (string result) {
	}
	
	private void saveImageToPhotoAlbumSucceededEvent(){
		instanciatePopUp("popUpInfo", LocalizationManager.getInstance().GetText("image_saved"));
	}
	
	private void saveImageToPhotoAlbumFailedEvent( string error ){
		instanciatePopUp("popUpInfo", LocalizationManager.getInstance().GetText("image_saved_failed"));
	}
	
	public string takeScreenShotFromCamera(){

        // _pathImage is the file name saveImage sets before calling this.
        string path = System.IO.Path.Combine(Application.persistentDataPath, _pathImage);
        
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
        cameraPhoto.targetTexture = rt;
        cameraPhoto.Render();
        // ReadPixels copies from the active RenderTexture, so rt must be made active after the
        // camera has rendered into it and before the pixels are read.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // The camera goes back to the screen.
        cameraPhoto.targetTexture = null;
        RenderTexture.active = null;
        screenShot.Apply();
        System.IO.File.WriteAllBytes(path, screenShot.EncodeToPNG());
        Destroy(rt);
        Destroy(screenShot);

        return path;
	}
}
