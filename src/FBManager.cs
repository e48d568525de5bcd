/*
 * Wraps the Facebook Unity SDK in one component that lasts across scene loads. Init creates it
 * from a prefab on the first call and starts the SDK; other scripts then call its login, share,
 * photo-upload, app-request and profile methods. Most SDK calls are asynchronous and finish in the
 * private callbacks below. Those callbacks log the result, dismiss the shared loading indicator,
 * show result dialogs and raise the public Action fields that subscribers attach. Uploads and
 * board sharing need a logged-in user. With none, they start a publish-permission login and do not
 * resume the upload afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine.UI;

public class FBManager : MonoBehaviour
{
	/// <summary>
	/// Assigned only by Init when it creates the prefab copy. Later Init calls and other scripts
	/// reach the manager through it.
	/// </summary>
	public static FBManager instance;

	/// <summary>
	/// Permissions asked for by LoginFBRequestPublishPermission. The read-permission login builds
	/// its own list.
	/// </summary>
	List<string> permissionList = new List<string>() 
	{
		"publish_actions"
	};

	/// <summary>
	/// Holds the raw app-link response that OnFBGetApplink stores after a successful login of
	/// either kind.
	/// </summary>
	string appLink;

	public System.Action OnFBLoginSuccessful;
	public System.Action<string> OnFBGetName;
	public System.Action<Sprite> OnFBGetAvatar;
    public System.Action OnFBShareSuccessful;

	/// <summary>
	/// Completion callback for one upload, called with true on success. The three-argument
	/// UploadImage sets it, the two-argument one clears it, and OnFBUploadedImage invokes it.
	/// </summary>
	System.Action<bool> OnUploadedImage;

	public static void Init()
	{
		// The existing manager is found by object name, which is why the new copy is renamed to
		// match. A later call skips creation and only re-runs InitFB on the stored instance.
		if(GameObject.Find("FBManager") == null)
		{
			GameObject go = Instantiate(Resources.Load("Prefabs/FBManager", typeof(GameObject))) as GameObject;
			go.name = "FBManager";
			instance = go.GetComponent<FBManager>();
			// Keeps the manager, and every handler attached to its Action fields, alive across
			// scene changes.
			DontDestroyOnLoad(go);
			instance.InitFB();
		}else{
			instance.InitFB();
		}
	}

	public void InitFB()
	{
		// The SDK is initialized only once. Later calls only report an app activation.
		if(!FB.IsInitialized)
			FB.Init(OnFBInitComplete, OnFBHideUnity);
		else
			FB.ActivateApp();
	}

	public void LoginFBRequestPublishPermission()
	{
		if(!FB.IsLoggedIn)
		{
			// The banner ad is hidden while the login dialog is open.
			// OnFBLoginedWithPublishPermission resumes it whatever the login outcome.
			AdsManager adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
			if(adsManager != null)
				adsManager.HideBanner();
			FB.LogInWithPublishPermissions(permissionList, OnFBLoginedWithPublishPermission);
		}else
            Debug.Log("Already Login!");
	}

	public void LoginFBWithReadPermission()
	{
		if(!FB.IsLoggedIn)
		{
			List<string> fbPermissionList = new List<string>();
			fbPermissionList.Add("user_friends");
			
			// The result arrives in OnFBLoginedWithReadPermission. When a user is already logged
			// in, the method does nothing.
			FB.LogInWithReadPermissions(fbPermissionList, OnFBLoginedWithReadPermission);
			
		}else
		{
			
		}
	}

    public void ShareLinkToFB()
    {
        if (FB.IsInitialized)
        {
            // Asks for the native share dialog before sharing. FBShareCallback receives the
            // outcome and shows the matching dialog.
            FB.Mobile.ShareDialogMode = ShareDialogMode.NATIVE;
            FB.ShareLink(new System.Uri("https://www.facebook.com/evnozocatzoo"),
                        "Get Catzoo NOW!!",
                        "Spot the difference and unravel weird and funny cats!",
                        new System.Uri("http://i.imgur.com/zayMJXC.jpg"),
                        FBShareCallback);
        }
    }

	/// <summary>
	/// true posts the bundled banner image to the user's photos, or starts a login when nobody is
	/// logged in. false opens the fixed link-share dialog.
	/// </summary>
	public void ShareLinkToFB(bool isShareToBoard)
	{
		if(isShareToBoard)
		{
			if(FB.IsLoggedIn)
			{
				if(FB.IsInitialized)
				{
					LoadingManager.ShowLoading();
					StartCoroutine(ShareFBWithStreamingImage());
				}
			}else
			{
				LoginFBRequestPublishPermission();
			}
		}else
		{
			ShareLinkToFB();
		}
	}
	

	IEnumerator ShareFBWithStreamingImage()
	{
		// Builds a path into the Android package's assets so that WWW can read the bundled banner
		// file.
		string filepath = "jar:file://" + Application.dataPath + "!/assets/Banners/fb_catzoo_banner.jpg";
		Debug.Log("Loading file: " + filepath);
		WWW www = new WWW(filepath);
		// Waits until the file read finishes, so the texture is complete before it is encoded.
		yield return www;

		string message = "Spot the difference and unravel weird and funny cats!"
			+ "\n.\n.\n.\nDownload HERE\nAndroid: https://play.google.com/store/apps/details?id=com.sybeto.catproject"
				+ "\niOS: https://itunes.apple.com/us/app/catzoo/id1163160843?ls=1&mt=8"
				+ "\nFacebook Page: https://www.facebook.com/evnozocatzoo";

		// Uses the two-argument overload, so no completion callback is attached. The WWW is
		// disposed only after UploadImage has already encoded its texture to bytes.
		UploadImage(www.texture, message);
		www.Dispose();
	}

	public void ShareLinkToFB(System.Uri shareURL, string title, string message, System.Uri imageURL)
	{
		if(FB.IsInitialized)
		{
			FB.Mobile.ShareDialogMode = ShareDialogMode.NATIVE;
			FB.ShareLink(shareURL,
			             title,
			             message,
			             imageURL,
			             FBShareCallback);
		}
	}

	public void UploadImage(Texture2D texture, string message)
	{
		if(FB.IsLoggedIn)
		{
			if(FB.IsInitialized)
			{
				LoadingManager.ShowLoading();
				// Clears any callback left from an earlier three-argument upload, so that callback
				// is not raised for this upload.
				OnUploadedImage = null;
				WWWForm form = new WWWForm();
				// The texture is sent as JPG bytes in a multipart form to the user's photos
				// endpoint. The "name" field carries the caption text.
				byte [] texture_bytes = texture.EncodeToJPG();
				// Upload a texture:
				form.AddBinaryData("image", texture_bytes, "Cat Image.jpg");
				form.AddField("name", message);
				FB.API("me/photos",HttpMethod.POST,OnFBUploadedImage,form);
			}
		}else
		{
			LoginFBRequestPublishPermission();
		}

	}

	public void UploadImage(Texture2D texture, string message, System.Action<bool> OnUploadedImage)
	{
		if(FB.IsLoggedIn)
		{
			if(FB.IsInitialized)
			{
				// Stores the caller's callback for OnFBUploadedImage. A second upload started
				// before the first finishes replaces it, and this overload shows no loading
				// indicator.
				this.OnUploadedImage = OnUploadedImage;
				WWWForm form = new WWWForm();
				byte [] texture_bytes = texture.EncodeToJPG();
				form.AddBinaryData("image", texture_bytes, "Cat Image.jpg");
				form.AddField("name", message);
				FB.API("me/photos",HttpMethod.POST,OnFBUploadedImage,form);
			}
		}else
		{
			LoginFBRequestPublishPermission();
		}
	}

	public void Logout()
	{
		if(FB.IsInitialized)
			if(FB.IsLoggedIn)
				FB.LogOut();
	}

	public void AppRequest()
	{
		if(FB.IsInitialized)
		{
			if(FB.IsLoggedIn)
			{
				// Sends a fixed request message with every optional argument null. The inline
				// callback logs the request ID and each recipient, and treats a null recipient
				// list as empty.
				FB.AppRequest(
					"Here is a testing app request from Catsss",
					null,
					null,
					null,null,
					null,
					null,
					delegate (IAppRequestResult result) 
					{
						Debug.Log("Request ID: " + result.RequestID);
						List<string> usersList = result.To != null ? result.To.ToList() : new List<string>();
						usersList.ForEach(delegate (string m) 
						{ 
							Debug.Log("Sent to: " + m); 
						});
						
						Debug.Log(result.RawResult);
					}
					);
			}
		}
	}

	public void LoadUserRequestList()
	{
		if(FB.IsLoggedIn && FB.IsInitialized)
		{
			// Asks only for the newest pending request (limit=1), with its sender included.
			FB.API("/me/apprequests?fields=from&limit=1",
				HttpMethod.GET,
				delegate (IGraphResult result) 
				{
					Debug.Log("Loaded All App Request Raw Result: " + result.RawResult);
					if(!string.IsNullOrEmpty(result.Error))
						return;
					IDictionary<string,object> dic = result.ResultDictionary;
					// Returns quietly on an error, a missing list or an empty list. Otherwise it
					// logs the first request's id and its sender's id.
					List<object> list = dic["data"] as List<object>;
					if(list == null || list.Count == 0)
						return;
					IDictionary<string,object> appRequestDic = list[0] as IDictionary<string,object>;
					IDictionary<string,object> fromDic = appRequestDic["from"] as IDictionary<string,object>;
					
					Debug.Log("AppRequest ID: " + appRequestDic["id"]);
					Debug.Log("AppRequest From Who: " + fromDic["id"]);

				}
			);

		}
	}

	/* Facebook API */
	void OnFBInitComplete()
	{
		if(FB.IsInitialized)
			FB.ActivateApp();
		else
			Debug.Log("Failed to Initialize the Facbook SDK!");
	}
	
	/// <summary>
	/// The SDK calls this when its UI covers the game. Game time stops (timeScale 0) while the game
	/// is hidden and returns to 1 when it is shown again.
	/// </summary>
	void OnFBHideUnity(bool isGameShown)
	{
		if(!isGameShown)
		{
			Time.timeScale = 0;
		}else
		{
			Time.timeScale = 1;
		}
	}

	void OnFBLoginedWithPublishPermission(ILoginResult loginResult)
	{
		// The banner is resumed before the outcome is checked, so it comes back after a cancel, an
		// error or a success.
		AdsManager adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
		if(adsManager != null)
			adsManager.ResumeBanner();
		if(loginResult.Cancelled)
		{
			Debug.Log("Login Cancelled");
		}else
		{
			if(loginResult.Error == null)
			{
				
				Debug.Log("Login Successful");
				// On success, logs the user ID and each granted permission, then requests the app
				// link.
				var accessToken = AccessToken.CurrentAccessToken;
				
				Debug.Log("User ID: " + accessToken.UserId);
				
				foreach(var item in accessToken.Permissions)
				{
					Debug.Log("Permission: " + item + " grain");
				}
                FB.GetAppLink(OnFBGetApplink);
            } else {
                Debug.Log("Login Failed");
			}
		}
	}



	void OnFBLoginedWithReadPermission(ILoginResult loginResult)
	{
		// OnFBLoginSuccessful fires only when the login was neither cancelled nor failed. Other
		// outcomes only write a log line.
		if(!loginResult.Cancelled && loginResult.Error == null)
		{
			Debug.Log("Login OK");
			if(OnFBLoginSuccessful != null)
				OnFBLoginSuccessful();
            FB.GetAppLink(OnFBGetApplink);
        }else
        {
            Debug.Log("Login Failed");
		}
	}

	void FBShareCallback(IShareResult shareResult)
	{
		// Maps the outcome to a dialog. A cancel shows Failed. A success raises
		// OnFBShareSuccessful and shows OK. An error shows Error.
		if(shareResult.Cancelled)
		{
			Debug.Log("Share Cancelled");
			DialogManager.ShowDialog(DialogType.Failed);
		}else
		{
			if(shareResult.Error == null)
			{
				Debug.Log("Share OK");
                if(OnFBShareSuccessful != null)
				OnFBShareSuccessful();
				DialogManager.ShowDialog(DialogType.OK);
			}else
			{
				Debug.Log("Share Error");
				DialogManager.ShowDialog(DialogType.Error);
			}
		}
	}

	void OnFBGetApplink(IAppLinkResult result)
	{
		if(string.IsNullOrEmpty(result.Error))
		{
			// The raw result text is kept only when the error string is null or empty.
			appLink = result.RawResult;
			Debug.Log("Applink loaded: " + result.RawResult);
		}else
		{
			Debug.Log("Applink failed to load");
		}
    }

	void OnFBAppRequested(IAppRequestResult result)
	{
		if(result.Cancelled)
		{
			Debug.Log("App request cancelled");
		}else
		{
			if(string.IsNullOrEmpty(result.Error))
			{
				Debug.Log("App request OK");
				

			}else
			{
				Debug.Log("App request error");
			}
		}
	}

	void OnFBAppInvited(IAppInviteResult result)
	{
		if(result.Cancelled)
		{
			Debug.Log("App Invitation has been canelled");
		}else
		{
			if(string.IsNullOrEmpty(result.Error))
			{
				Debug.Log("App Inviatation OK");
			}else
			{
				Debug.Log("App Invitation Error");
			}
		}
	}

	void OnFBUploadedImage(IGraphResult result)
	{
		// The loading indicator is always dismissed first. The callback then gets true only when
		// the upload was not cancelled and reported no error.
		LoadingManager.DismissLoading();
		if(result.Cancelled)
		{
			Debug.Log("Upload Cancelled");
			DialogManager.ShowDialog(DialogType.Failed);
			if(OnUploadedImage != null)
				OnUploadedImage(false);
		}else
		{
			if(string.IsNullOrEmpty(result.Error))
			{
				Debug.Log("Upload OK");
				DialogManager.ShowDialog(DialogType.OK);
				if(OnUploadedImage != null)
					OnUploadedImage(true);
			}else
			{
				Debug.Log("Upload Error");
				DialogManager.ShowDialog(DialogType.Error);
				if(OnUploadedImage != null)
					OnUploadedImage(false);
			}
		}
	}

	public void GetFBProfile()
	{
		// Sends two independent requests. Their results arrive separately, in no fixed order,
		// through OnFBLoadedName and OnFBLoadedAvatar.
		FB.API("me?fields=name",HttpMethod.GET,OnFBLoadedName);
		FB.API("me/picture?width=200&height=200",HttpMethod.GET,OnFBLoadedAvatar);
	}

	void OnFBLoadedName(IGraphResult result)
	{
		var dict = result.ResultDictionary;
		OnFBGetName(dict["name"].ToString());
	}

	void OnFBLoadedAvatar(IGraphResult result)
	{
		Texture2D tex = result.Texture;
		// The sprite covers a fixed 200x200 area, the same size requested in GetFBProfile, with
		// its pivot at the centre.
		OnFBGetAvatar(Sprite.Create(tex,new Rect(0,0,200,200),new Vector2(0.5f,0.5f)));
	}


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
