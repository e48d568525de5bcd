// Stand-in for the RevMob ads SDK: a network that always fills, answering the IRevMobListener on the named object one frame later; RevMob.Showing names the ads on screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void SessionIsStarted();
    void AdDidReceive(string revMobAdType);
    void AdDisplayed(string revMobAdType);
    void UserClosedTheAd(string revMobAdType);
    void VideoLoaded();
    void VideoStarted();
    void VideoFinished();
    void RewardedVideoLoaded();
    void RewardedVideoStarted();
    void RewardedVideoFinished();
    void RewardedVideoCompleted();
}

public class RevMob
{
    public static class ADTYPE
    {
        public const string BANNER = "Banner";
        public const string FULLSCREEN = "Fullscreen";
    }

    internal const string VIDEO = "Video";
    internal const string REWARDED_VIDEO = "RewardedVideo";
    internal const string LINK = "Link";

    // The ads on screen now, for the player's look.
    public static List<string> Showing = new List<string>();

    static RevMob()
    {
        Engine.Resetting += () => Showing.Clear();
    }

    string gameObjectName;

    RevMob(string gameObjectName)
    {
        this.gameObjectName = gameObjectName;
    }

    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        RevMob revMob = new RevMob(gameObjectName);
        revMob.Later(listener => listener.SessionIsStarted());
        return revMob;
    }

    public RevMobBanner CreateBanner()
    {
        Later(listener => listener.AdDidReceive(ADTYPE.BANNER));
        return new RevMobBanner(this);
    }

    public RevMobFullscreen CreateFullscreen()
    {
        Later(listener => listener.AdDidReceive(ADTYPE.FULLSCREEN));
        return new RevMobFullscreen(this, ADTYPE.FULLSCREEN);
    }

    public RevMobFullscreen CreateVideo()
    {
        Later(listener => listener.VideoLoaded());
        return new RevMobFullscreen(this, VIDEO);
    }

    public RevMobFullscreen CreateRewardedVideo()
    {
        Later(listener => listener.RewardedVideoLoaded());
        return new RevMobFullscreen(this, REWARDED_VIDEO);
    }

    public RevMobLink CreateLink()
    {
        Later(listener => listener.AdDidReceive(LINK));
        return new RevMobLink();
    }

    // Calls the listener on the named object next frame, if the object is still there.
    internal void Later(Action<IRevMobListener> call)
    {
        Engine.NextFrame(() =>
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target == null)
                return;
            IRevMobListener listener = target.GetComponent<IRevMobListener>();
            if (listener != null)
                call(listener);
        });
    }
}

public class RevMobBanner
{
    RevMob revMob;
    bool shown;
    bool released;

    internal RevMobBanner(RevMob revMob)
    {
        this.revMob = revMob;
    }

    public void Show()
    {
        if (shown || released)
            return;
        shown = true;
        RevMob.Showing.Add(RevMob.ADTYPE.BANNER);
        revMob.Later(listener => listener.AdDisplayed(RevMob.ADTYPE.BANNER));
    }

    public void Hide()
    {
        if (!shown)
            return;
        shown = false;
        RevMob.Showing.Remove(RevMob.ADTYPE.BANNER);
    }

    public void Release()
    {
        Hide();
        released = true;
    }
}

// A fullscreen ad, a video or a rewarded video: on screen from Show until the next frame closes it.
public class RevMobFullscreen
{
    RevMob revMob;
    string kind;

    internal RevMobFullscreen(RevMob revMob, string kind)
    {
        this.revMob = revMob;
        this.kind = kind;
    }

    public void Show()
    {
        RevMob.Showing.Add(kind);
        Engine.NextFrame(() => RevMob.Showing.Remove(kind));
        if (kind == RevMob.ADTYPE.FULLSCREEN)
        {
            revMob.Later(listener =>
            {
                listener.AdDisplayed(kind);
                listener.UserClosedTheAd(kind);
            });
        }
        else
        {
            revMob.Later(listener =>
            {
                listener.VideoStarted();
                listener.VideoFinished();
            });
        }
    }

    public void ShowRewardedVideo()
    {
        RevMob.Showing.Add(kind);
        Engine.NextFrame(() => RevMob.Showing.Remove(kind));
        revMob.Later(listener =>
        {
            listener.RewardedVideoStarted();
            listener.RewardedVideoFinished();
            listener.RewardedVideoCompleted();
        });
    }
}

public class RevMobLink
{
    public void Open()
    {
        Debug.Log("RevMob: link opened in the browser");
    }
}
