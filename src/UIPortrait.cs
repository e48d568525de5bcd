using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

public class UIPortrait : MonoBehaviour {
	[SerializeField] private int currentItemId; // current item id
	[SerializeField] private Image portrait;
	private MediaLibrary media;
	private MediaLibrary.SaveImageToGalleryCompletion imageSavedCompleted;
	private SFXManager sfx;

	// Use this for initialization
	void Start () {
		if (GameObject.Find ("SFXManager") != null) {
			sfx = GameObject.Find ("SFXManager").GetComponent<SFXManager> ();
		}
		media = new MediaLibrary ();
		// Subscribed once per Start and removed in OnDestroy so the handler does not stack.
		imageSavedCompleted += OnMediaSaved;
	}

	// Update is called once per frame
	void Update () {

	}

	private void OnDestroy() {
		imageSavedCompleted -= OnMediaSaved;
	}

	// close button
	public void OnCloseClicked() {
		if (sfx != null) {
			sfx.PlaySFX (SFXType.Common);
		}
		gameObject.SetActive (false); // close portrait
		// -1 marks that no portrait is open; saving after this would build a path with -1.
		currentItemId = -1; // reset current item id
		if (portrait.overrideSprite != null) {
			Destroy (portrait.overrideSprite.texture); // the loaded texture and its sprite go with the portrait
			Destroy (portrait.overrideSprite);
		}
		portrait.overrideSprite = null; // release image
	}

	// share button
	public void OnShareClicked() {
		if (sfx != null) {
			sfx.PlaySFX (SFXType.Common);
		}
		FBManager fb = GameObject.Find ("FBManager").GetComponent<FBManager> (); // instance for FB
		// Copies only the sprite's rect out of its texture, because the sprite may use just part
		// of a larger texture.
		Texture2D texture2D = new Texture2D((int)portrait.overrideSprite.rect.width , (int)portrait.overrideSprite.rect.height); // new for catch the sprite pixels
		Color[] pixels = portrait.overrideSprite.texture.GetPixels (
			(int)portrait.overrideSprite.textureRect.x,  
			(int)portrait.overrideSprite.textureRect.y,  
			(int)portrait.overrideSprite.textureRect.width,
			(int)portrait.overrideSprite.textureRect.height );
		texture2D.SetPixels(pixels);
		texture2D.Apply();
		fb.UploadImage(texture2D, "Spot the difference and unravel weird and funny cats!" + "\n" + "." + "\n" + "." + "\n" + "."
			+ "\n" + "Download HERE" 
			+ "\n" + "Android: https://android.example/apps/cat-game"
			+ "\n" + "iOS: https://ios.example/apps/cat-game" 
			+ "\n" + "Facebook Page: https://social.example/cat-game-page"); // share image with post
		Destroy (texture2D); // the upload has encoded it already
	}

	// save button
	public void OnSaveToLocalClicked() {
		if (sfx != null) {
			sfx.PlaySFX (SFXType.Common);
		}
		SavePortrait (currentItemId);
	}

	// load and show the portrait
	public void ShowPortrait(int itemId) {
		currentItemId = itemId; // save current item id
		gameObject.SetActive (true); // show portrait
		LoadPortrait (portrait, currentItemId); // load pic
	}

	// load image from local
	public void LoadPortrait(Image portraitImage, int catId) {
		// This jar path reaches files inside the Android package; on other platforms the same path
		// would not resolve.
		string catPortraitPath = "jar:file://" + Application.dataPath + "!/assets/Portraits/" + catId + "/cat" + catId + "_portrait.jpg";
		Debug.Log ("Loading file: " + catPortraitPath);
		StartCoroutine (LoadImageFromStreamingAssets(catPortraitPath, portraitImage));
	}

	// library support path https://docs.unity3d.com/ScriptReference/WWW-ctor.html
	IEnumerator LoadImageFromStreamingAssets(string filepath, Image portraitImage) {
		WWW www = new WWW (filepath);
		yield return www;
		// The sprite is built before the error check, so a failed load still sets a sprite from
		// whatever texture WWW returns. Each read of www.texture makes a new texture, so it is read once.
		Texture2D texture = www.texture;
		portraitImage.overrideSprite = Sprite.Create(texture, new Rect(0, 0, texture.width,texture.height), new Vector2(0.5f, 0.5f) );
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log (www.error);
		}
		www.Dispose ();
	}

	// save image to gallery
	public void SavePortrait(int catId) {
		LoadingManager.ShowLoading ();
		// Uses streamingAssetsPath here, unlike the jar path used for loading, so save and load
		// may read different locations per platform.
		string catPortraitPath = Application.streamingAssetsPath + "/Portraits/" + catId + "/cat" + catId + "_portrait.jpg";
		Debug.Log ("Saving file: " + catPortraitPath);
		StartCoroutine (SaveImageFromStreamingAssets(catPortraitPath));
	}

	IEnumerator SaveImageFromStreamingAssets(string filepath) {
		Debug.Log ("File Path: " + filepath);
		WWW www = new WWW (filepath);
		yield return www;
		Debug.Log ("NPBinding.MediaLibrary is null: " + (NPBinding.MediaLibrary == null));
		Debug.Log ("WWW is null: " + (www == null));
		Texture2D texture = www.texture;
		www.Dispose ();
		Debug.Log ("www.texture is null: " + (texture == null));
		Debug.Log ("imageSavedCompleted is null: " + (imageSavedCompleted == null));
		// Completion goes to OnMediaSaved, which dismisses the loading overlay opened in
		// SavePortrait.
		NPBinding.MediaLibrary.SaveImageToGallery (texture, imageSavedCompleted);
	}
	private void OnMediaSaved (bool isSaved){
		// Dismissed first so the result dialog shows without the overlay.
		LoadingManager.DismissLoading ();
		if (isSaved) {
			DialogManager.ShowDialog (DialogType.OK);
			Debug.Log ("Portarit saved to gallery.");
		} else {
			DialogManager.ShowDialog (DialogType.Failed);
			Debug.Log ("Saved error!");
		}
	}

	private void OnUploadedImage(bool status) {
	}
}
