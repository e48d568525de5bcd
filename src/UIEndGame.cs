/*
 * Shows the end-of-game panel with the reached stage as score and sometimes offers a reward video
 * that grants one heart. EndGame shows the ads button for draws of 80–100 out of 1–100, a 21%
 * chance. A finished video adds a heart, saves the count and hides the button, while a failed one
 * shows an error dialog. Both outcomes dismiss the loading overlay opened before the video.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEndGame : MonoBehaviour
{
    public UIScore scoreLbl;
    public Button adsButton;

    private AdsManager ads;

    void Start()
    {
        ads = GameObject.Find("AdsManager").GetComponent<AdsManager>();
    }

    void Update()
    {}

    void OnDestroy() {
        ads.OnRewardVideoFinished -= OnRewardVideoFinished;
    }

    public void EndGame() {
        gameObject.SetActive(true);
        scoreLbl.SetCurPlayerUIScore(StageInfo.currentStage);

        // control the chance of showing reward ads
        int showPercent = UnityEngine.Random.Range(1, 101);
        Debug.Log("Random Show: " + showPercent);
        if (showPercent >= 80) {
            adsButton.gameObject.SetActive(true);
        } else {
            adsButton.gameObject.SetActive(false);
        }
    }

    public void ShowEndGameRewardVideo() {
        if (ads != null)
        {
            ads.ReleaseBanner();
            LoadingManager.ShowLoading();
            ads.ShowRewardVideo(OnRewardVideoFinished, OnRewardVideoFailed);
        }
    }

    void OnRewardVideoFinished() {
        EarnHeartEffectManager.ShowEarnHeartEffect(1);
        PlayerInfo.heartCount += 1;
        PlayerInfo.UpdateHeartCount(PlayerInfo.heartCount);

        LoadingManager.DismissLoading();
        adsButton.gameObject.SetActive(false);
    }

    void OnRewardVideoFailed() {
        LoadingManager.DismissLoading();
        DialogManager.ShowDialog(DialogType.Error);
    }
}
