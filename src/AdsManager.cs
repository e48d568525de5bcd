/*
 * Wraps the RevMob SDK in one scene object that persists across scene loads. Init creates or
 * reuses that object, keeps it in the static instance and starts a session. The Show and Create
 * methods only request an ad once the SessionIsStarted callback has set isSessionStarted. The
 * listener methods then display loaded ads and run the caller's stored actions. The ad handles,
 * the session flag and the stored delegates are shared between the request path and the callback
 * path. A later request therefore replaces any callback stored by an earlier one, and Init must
 * run before any ad method.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour, IRevMobListener
{
    #region REVMOB_APP_ID
    /// <summary>
    /// Maps platform keys to app ids; CreateSession hands the whole table to RevMob.Start.
    /// </summary>
    private static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string>()
    {
        { "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
        { "IOS", "YOUR_REVMOB_IOS_APP_ID" },
    };

    #endregion REVMOB_APP_ID

    //---------------------------------------------------------------------------//
    // MEMBERS REVMOB
    //---------------------------------------------------------------------------//
    private RevMob revMob;
    /// <summary>
    /// Banner created by the last ShowBanner; the release, hide and resume methods act only on this
    /// one.
    /// </summary>
    private RevMobBanner revBanner;
    /// <summary>
    /// Loaded by ShowFullScreen and displayed by AdDidReceive when the "Fullscreen" ad arrives.
    /// </summary>
    private RevMobFullscreen revFullScreen;
    /// <summary>
    /// Loaded by ShowVideo and displayed in VideoLoaded.
    /// </summary>
    private RevMobFullscreen revVideo;
    /// <summary>
    /// Loaded by the ShowRewardVideo overloads and played in RewardedVideoLoaded.
    /// </summary>
    private RevMobFullscreen revRewardVideo;
    /// <summary>
    /// Opened in AdDidReceive when the "Link" ad arrives.
    /// </summary>
    private RevMobLink revLink;


    //---------------------------------------------------------------------------//
    // Internal Variables
    //---------------------------------------------------------------------------//
    private bool isSessionStarted;
    private bool isLinkStarted;


    /// <summary>
    /// Assigned only in Init, and only on the call that instantiates the prefab.
    /// </summary>
    public static AdsManager instance;

    public System.Action OnRevMobInitialized;
    public System.Action OnRevMobRewardVideoFinished;
    /// <summary>
    /// Set by ShowFullScreen(Action) and run when a fullscreen ad fails, is clicked or is closed
    /// while in GameScene; it is never cleared, so one ad can run it more than once.
    /// </summary>
    private System.Action OnUserClosedAds;

    /// <summary>
    /// Each ShowRewardVideo overload that takes actions overwrites this field, so only the latest
    /// caller is notified.
    /// </summary>
    public System.Action OnRewardVideoFinished;
    public System.Action OnRewardVideoFailed;



    public static void Init()
    {
        if(GameObject.Find("AdsManager") == null)
        {
            GameObject prefabObject = Instantiate(Resources.Load("Prefabs/AdsManager", typeof(GameObject))) as GameObject;
            // Renaming drops the "(Clone)" suffix Unity adds, so later Find("AdsManager") calls
            // locate this object; CreateSession also passes this name to RevMob.
            prefabObject.name = "AdsManager";

            instance = prefabObject.GetComponent<AdsManager>();

            // Keeps the session, ad handles and stored callbacks alive across scene changes.
            DontDestroyOnLoad(prefabObject);

            instance.CreateSession();
        }
        else
        {
            // A repeat call starts a fresh session on the existing object and replaces revMob.
            instance.CreateSession();
        }
    }

    /// <summary>
    /// True only means RevMob.Start returned an object; the ad methods gate on isSessionStarted,
    /// which only the session callback sets.
    /// </summary>
    public bool IsRevMobInitialized()
    {
        if(revMob == null)
            return false;

        return true;
    }

    public void CreateSession()
    {
        // Also passes this object's name, which Init sets to "AdsManager".
        revMob = RevMob.Start(REVMOB_APP_IDS, gameObject.name);
    }

    //---------------------------------------------------------------------------//
    // REVMOB BANNER METHODS
    //---------------------------------------------------------------------------//
    public void ShowBanner()
    {
        // Without a started session the call does nothing, and no banner handle is stored.
        if (isSessionStarted) 
        {
            revBanner = revMob.CreateBanner();   
        }
    }

    public void ReleaseBanner()
    {
        if(revBanner != null) 
        {
            revBanner.Release();
        }
    }

    public void HideBanner()
    {
       if(revBanner != null) 
        {
            revBanner.Hide();
        }
    }

    public void ResumeBanner() 
    {
       if(revBanner != null) 
        {
            revBanner.Show();
        }
    }


    //---------------------------------------------------------------------------//
    // REVMOB FULLSCREEN
    //---------------------------------------------------------------------------//
    public void ShowFullScreen()
    {
        if (isSessionStarted) 
        {
            revFullScreen = revMob.CreateFullscreen();
        }
    }

    public void ShowFullScreen(System.Action OnUserClosedAds)
    {
        // The action is stored before the check, so the callbacks below can use it once the ad
        // finishes.
        this.OnUserClosedAds = OnUserClosedAds;
        if(isSessionStarted)
        {
            revFullScreen = revMob.CreateFullscreen();
        }
        else
        {
            // With no session, the caller's continuation runs at once instead of waiting for an ad
            // that cannot arrive.
            OnUserClosedAds();
        }
    }

    //---------------------------------------------------------------------------//
    // REVMOB VIDEO
    //---------------------------------------------------------------------------//
    public void ShowVideo()
    {
        if (isSessionStarted) 
        {
            revVideo = revMob.CreateVideo();
        }
    }

    //---------------------------------------------------------------------------//
    // REVMOB REWARD VIDEO
    //---------------------------------------------------------------------------//
    public void ShowRewardVideo()
    {
        if (isSessionStarted) 
        {
            revRewardVideo = revMob.CreateRewardedVideo();
        }
    }

    public void ShowRewardVideo(System.Action OnRewardVideoFinished)
    {
        this.OnRewardVideoFinished = OnRewardVideoFinished;

        if (isSessionStarted) 
        {
            revRewardVideo = revMob.CreateRewardedVideo();
        }
        else
        {
            // With no session, this overload reports the video as finished, so the caller gets the
            // completed outcome.
            if(OnRewardVideoFinished != null) OnRewardVideoFinished();
        }
    }

    public void ShowRewardVideo(System.Action OnRewardVideoFinished, System.Action OnRewardVideoFailed)
    {
        this.OnRewardVideoFinished = OnRewardVideoFinished;
        this.OnRewardVideoFailed = OnRewardVideoFailed;

        if (isSessionStarted)
        {
            revRewardVideo = revMob.CreateRewardedVideo();
        }
        else
        {
            // This overload reports failure instead when there is no session.
            if (OnRewardVideoFailed != null) OnRewardVideoFailed();
        }
    }
    //---------------------------------------------------------------------------//
    // REVMOB LINK
    //---------------------------------------------------------------------------//
    public void CreateLink(string targetName)
    {
       if (isSessionStarted) 
        {
            revLink = revMob.CreateLink();
        }
    }

    //---------------------------------------------------------------------------//
    // REVMOB NATIVE AD BUTTON
    //---------------------------------------------------------------------------//
    public void RegisterNativeButtonWithGameObject(GameObject obj)
    {
    }

    public void RegisterNativeButtonWithName(string btnName)
    {
    }
    //---------------------------------------------------------------------------//
    // Implement the IRevMobListener interface methods below if you need...
    //---------------------------------------------------------------------------//
    public void SessionIsStarted()
    {
        // The flag is set before OnRevMobInitialized runs, so handlers that request ads right away
        // pass the isSessionStarted check.
        isSessionStarted = true;
        if(OnRevMobInitialized != null) OnRevMobInitialized();
        Debug.Log("Session started.");
    }

    public void SessionNotStarted(string revMobAdType) 
    {
        // Clearing the flag turns later ad requests into no-ops or into their immediate fallback
        // actions.
        isSessionStarted = false;
        Debug.Log("Session not started.");
    }

    /// <summary>
    /// The Create calls only load ads; fullscreen ads and links are shown or opened here when they
    /// arrive, and banners are shown here too. Fullscreen and link are matched by literal strings,
    /// banner by RevMob.ADTYPE.BANNER.
    /// </summary>
    public void AdDidReceive(string revMobAdType)
    {
        if (revMobAdType.Equals("Fullscreen") && revFullScreen != null)
        {
            Debug.Log(">>> AdDidReceived: " + revMobAdType);
            revFullScreen.Show();
        }

        if (revMobAdType.Equals("Link") && revLink != null)
        {
            isLinkStarted = true;
            revLink.Open();
        }

        if (revMobAdType.Equals(RevMob.ADTYPE.BANNER))
        {
            revBanner.Show();
        }
    }

    public void AdDidFail(string revMobAdType)
    {
        Debug.Log("Ad did fail.");
        // The stored close action runs only while the active scene is "GameScene"; in any other
        // scene a failed fullscreen ad leaves it uncalled.
        if(SceneManager.GetActiveScene().name == "GameScene") 
        { 
            if (revMobAdType.Equals(RevMob.ADTYPE.FULLSCREEN) && OnUserClosedAds != null)
            {
                OnUserClosedAds();
            }
        }
    }

    public void AdDisplayed(string revMobAdType)
    {
        if (revMobAdType.Equals(RevMob.ADTYPE.BANNER))
        {
            Debug.Log(">>> AdDisplayed: " + revMobAdType);
        }
    }

    public void UserClickedInTheAd(string revMobAdType)
    {
        Debug.Log("Ad clicked.");
        // A click counts as a close, so the caller continues as soon as the user leaves the game
        // through the ad.
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            if (revMobAdType.Equals(RevMob.ADTYPE.FULLSCREEN) && OnUserClosedAds != null)
            {
                OnUserClosedAds();
            }
        }
    }

    public void UserClosedTheAd(string revMobAdType)
    {
        Debug.Log("Ad closed.");
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            if (revMobAdType.Equals(RevMob.ADTYPE.FULLSCREEN) && OnUserClosedAds != null)
            {
                OnUserClosedAds();
            }
        }
    }

    public void RewardedVideoLoaded()
    {
        Debug.Log("RewardedVideoLoaded.");
        // A rewarded video plays as soon as it loads; without a stored handle the load is ignored.
        if(revRewardVideo != null)
        {
            revRewardVideo.ShowRewardedVideo();
        }
    }

    public void RewardedVideoNotCompletelyLoaded()
    {
        Debug.Log("RewardedVideoNotCompletelyLoaded.");
        // A load failure takes the failure path set by the two-action ShowRewardVideo overload.
        if(OnRewardVideoFailed != null)
        {
            OnRewardVideoFailed();
        }
    }

    public void RewardedVideoStarted()
    {
        Debug.Log("RewardedVideoStarted.");
    }

    /// <summary>
    /// Only logs; the reward actions run in RewardedVideoCompleted.
    /// </summary>
    public void RewardedVideoFinished()
    {
        Debug.Log("RewardedVideoFinished.");
    }

    public void RewardedVideoCompleted()
    {
        Debug.Log("RewardedVideoCompleted.");
        // Both the persistent public listener and the per-call action fire when the video
        // completes.
        if(OnRevMobRewardVideoFinished != null)
            OnRevMobRewardVideoFinished();
        if(OnRewardVideoFinished != null)
        {
            OnRewardVideoFinished();
        }
    }

    public void RewardedPreRollDisplayed()
    {
        Debug.Log("RewardedPreRollDisplayed.");
    }

    public void VideoLoaded()
    {
        // Videos from ShowVideo play as soon as they load.
        if (revVideo != null) 
        {
            revVideo.Show();
        }
        Debug.Log("VideoLoaded.");
    }
        
    public void VideoNotCompletelyLoaded()
    {
        Debug.Log("VideoNotCompletelyLoaded.");        
    }

    public void VideoStarted()
    {
        Debug.Log("VideoStarted.");
    }

    public void VideoFinished()
    {
        Debug.Log("VideoFinished.");
    }
}
