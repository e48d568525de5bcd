/*
 * Shows in-game debug values and a 15-second countdown. Start fills each label by using the
 * label's current text as a format string, with {0} replaced by a StageInfo or PlayerInfo value.
 * Update moves timeLeft down, mirrors it into the slider and shifts the fill color from MAX toward
 * MIN, and stops once isGameEnd is set by time running out or by SimulateLose. UsedHeart trades
 * one heart for three more seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIIngameTest : MonoBehaviour {

	// UI
	public Text currentStage;
	public Text currentCatId;
	public Text totalCat;
	public Text catType;
	public Text playCount;
	public Text remindHeart;

	public UIEndGame endGameManager;

	// timer
	public Slider countdownSlider;
	public Image sliderFillImage;


	Color MAX_TIMER_COLOR = new Color(129f/255f, 255f/255f, 182f/255f, 255f/255f);
	Color MIN_TIMER_COLOR = new Color(255f/255f, 129f/255f, 129f/255f, 255f/255f);

	// Counter
	private float timeLeft = 15f;
	private bool isGameEnd;

	// Use this for initialization
	void Start () {
		currentStage.text = string.Format(currentStage.text, StageInfo.currentStage + string.Empty);
		currentCatId.text = string.Format(currentCatId.text, StageInfo.catId + string.Empty);
		totalCat.text = string.Format(totalCat.text, StageInfo.totalCatCount + string.Empty);
		catType.text = string.Format(catType.text, System.Enum.GetName(typeof(CatType), StageInfo.targetCatType));
		playCount.text = string.Format(playCount.text, PlayerInfo.playCount + string.Empty);
		remindHeart.text = string.Format(remindHeart.text, PlayerInfo.heartCount + string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
		if (!isGameEnd) {
			timeLeft -= Time.deltaTime;
			countdownSlider.value = timeLeft;
			// The ratio is timeLeft / 15. At 7.5 s it is 0.5, giving the midpoint color. After
			// hearts push timeLeft above 15, Color.Lerp clamps the ratio to 1 and shows
			// MAX_TIMER_COLOR.
			sliderFillImage.color = Color.Lerp(MIN_TIMER_COLOR, MAX_TIMER_COLOR, timeLeft / 15f);
			if (timeLeft <= 0) {
				isGameEnd = true;
			}
		}
	}

	public void UsedHeart() {
		if (PlayerInfo.heartCount > 0) {
			timeLeft += 3f;
			// The slider clamps its value to maxValue, so the maximum is raised too, or the extra
			// three seconds would not show.
			countdownSlider.maxValue += 3f;
			PlayerInfo.heartCount -= 1;
			PlayerInfo.UpdateHeartCount(PlayerInfo.heartCount);
		}
		// This runs even when no heart was spent, and it replaces the formatted label from Start
		// with the bare count.
		remindHeart.text = PlayerInfo.heartCount + string.Empty;
	}

	public void SimulateLose() {
		isGameEnd = true;
		endGameManager.EndGame();
	}
}
