/*
 * Runs one round of play. On Start it picks a background by stage number, shows the round label
 * and starts the mode panel that matches StageInfo.gameType. Each mode gets OnGameInitCompleted as
 * its callback, and that callback starts the counter bar timer. The round ends through timer
 * expiry, OnWinStage, OnLoseStage or, in circle mode, a click on the background. Each of these
 * stops the timer, and every path except a win asks the cats to check themselves and shows the
 * notify panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GameBehaviour : MonoBehaviour, IPointerClickHandler
{
    public Image background;
    public UIStaticMode staticGameMode;
    public UIMotionMode motionGameMode;
    public UICircleMode circleGameMode;
    public UIGravityMode gravityGameMode;
    public UISpotlightMode spotlightGameMode;
    public UINotifyPanel notifyManager;
    public UIEndGame endGameManager;
    public UICounterBar counterBar;
    public Text roundLbl;

    /// <summary>
    /// Looked up by name in Start and left null when no SFXManager object exists, which is why each
    /// sound call checks it first.
    /// </summary>
    private SFXManager sfx;

    /// <summary>
    /// Set to true only once a round has ended, either by timer expiry or by a loss.
    /// </summary>
    private bool isAllowPause;

    private void Awake()
    {
    }

    void Start()
    {
        // Any gameType outside the five listed cases is reset to MotionGrid, so the second switch
        // always finds a mode panel to start.
        switch (StageInfo.gameType)
        {
            case GameType.StaticGrid:
                break;
            case GameType.MotionGrid:
                break;
            case GameType.CirclePath:
                break;
            case GameType.Gravity:
                break;
            case GameType.Spotlight:
                break;
            default:
                StageInfo.gameType = GameType.MotionGrid;
                break;
        }

        roundLbl.text = StageInfo.currentStage.ToString();
        // Backgrounds change in bands of 20 stages. For example, stage 25 fails the first test and
        // passes "< 40", so it loads ingame_bg_2. Stages from 60 upward all load ingame_bg_4.
        if (StageInfo.currentStage < 20)
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_1") as Texture2D;
            // The texture has to exist under Resources. The sprite spans the whole texture and
            // uses a centred pivot.
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }
        else if (StageInfo.currentStage < 40)
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_2") as Texture2D;
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }
        else if (StageInfo.currentStage < 60)
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_3") as Texture2D;
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }
        else if (StageInfo.currentStage < 80)
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_4") as Texture2D;
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }
        else if (StageInfo.currentStage < 100)
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_4") as Texture2D;
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            Texture2D backgroundTexture = Resources.Load("Images/Backgrounds/ingame_bg_4") as Texture2D;
            background.overrideSprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
        }

        // The timer is started through the callback rather than here, so it begins only once the
        // chosen mode reports that it is ready.
        switch (StageInfo.gameType)
        {
            case GameType.StaticGrid:
                staticGameMode.InitStaticGameMode(OnGameInitCompleted);
                break;
            case GameType.MotionGrid:
                motionGameMode.InitMotionGameMode(OnGameInitCompleted);
                break;
            case GameType.Gravity:
                gravityGameMode.InitGravityMode(OnGameInitCompleted);

                break;
            case GameType.CirclePath:
                circleGameMode.InitCircleGameMode(OnGameInitCompleted);
                break;
            case GameType.Spotlight:
                spotlightGameMode.InitSpotlightMode(OnGameInitCompleted);
                break;
        }

        if (GameObject.Find("SFXManager") != null)
        {
            sfx = GameObject.Find("SFXManager").GetComponent<SFXManager>();
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// The status is set to End before the cats are checked, so anything that reads
    /// CatConstants.currentGameStatus during CheckAndNotify sees the round as over.
    /// </summary>
    void OnTimerFinished()
    {
        CatConstants.currentGameStatus = GameStatus.End;
        counterBar.StopTimer();
        // Cats are found by tag at the moment the timer ends, so only cats active in the scene at
        // that point are checked.
        GameObject[] cats = GameObject.FindGameObjectsWithTag("IngameCat");

        foreach (var cat in cats)
        {
            cat.GetComponent<CatObject>().CheckAndNotify();
        }

        isAllowPause = true;
        notifyManager.ShowNotify();
    }

    void OnGameInitCompleted()
    {
        counterBar.StartTimer(OnTimerFinished);
    }

    /// <summary>
    /// Gravity mode is told to end only when its GameObject is active. The rest of the win flow is
    /// left to the UIRootCanvas on this same GameObject.
    /// </summary>
    public void OnWinStage()
    {
        if (sfx != null)
        {
            sfx.PlaySFX(SFXType.Select);
        }

        counterBar.StopTimer();
        if (StageInfo.gameType == GameType.Gravity && gravityGameMode.gameObject.activeSelf)
        {
            gravityGameMode.SetGameEnd(true);
        }
        GetComponent<UIRootCanvas>().OnWinClicked();
    }

    /// <summary>
    /// On a loss, the status is set to End and the timer is stopped. An active gravity or spotlight
    /// mode is then shut down before the notify panel appears.
    /// </summary>
    public void OnLoseStage()
    {
        if (sfx != null)
        {
            sfx.PlaySFX(SFXType.Negative);
        }
        CatConstants.currentGameStatus = GameStatus.End;
        counterBar.StopTimer();


        if (StageInfo.gameType == GameType.Gravity && gravityGameMode.gameObject.activeSelf)
        {
            gravityGameMode.SetGameEnd(true);
        }

        if (StageInfo.gameType == GameType.Spotlight && spotlightGameMode.gameObject.activeSelf)
        {
            spotlightGameMode.SpotlightEndGame();
        }

        notifyManager.ShowNotify();
        isAllowPause = true;
    }

    //Circle mode: a click on the background ends the round and checks the cats
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks have no effect in any other mode.
        if (StageInfo.gameType == GameType.CirclePath)
        {
            counterBar.StopTimer();
            GameObject[] cats = GameObject.FindGameObjectsWithTag("IngameCat");
            foreach (var cat in cats)
            {
                cat.GetComponent<CatObject>().CheckAndNotify();
            }
            notifyManager.ShowNotify();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }
}
