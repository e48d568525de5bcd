/*
 * Runs the stage countdown bar: timeLeft, in seconds, drives the slider and the fill and text
 * colours, while seconds and hundredths separately drive the label. StartTimer stores the end
 * callback and starts counting. StopTimer and ResumeTimer pause and continue only once a callback
 * exists. UseHeart spends one heart to add three seconds.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICounterBar : MonoBehaviour
{
    float timeLeft = 15;
    float seconds = 15;
    float minutes;
    float hundredths;
    Slider slider;
    private bool isStart;
    private Action timerEnd;

    public Text countLbl;
    public Image fillImage;

    private Color MAX_TIMER_COLOR = new Color(129f / 255f, 1, 182f / 255f);
    private Color MIN_TIMER_COLOR = new Color(1, 129f / 255f, 129f / 255f);
    private Color MAX_TEXT_COLOR = new Color(75f / 255f, 181f / 255f, 1);
    private Color MIN_TEXT_COLOR = new Color(1, 75f / 255f, 75f / 255f);

    void Start()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        if (isStart) {
            // hundredths drops 100 per second, and at 0 one label second
            // ticks off and it refills to 100. This drives the label only.
            hundredths -= Time.deltaTime * 100;

            // Starting from 15 seconds and 0 hundredths, the first frame wraps hundredths at once,
            // so the label reads 14 right away.
            if (hundredths <= 0) {
                if (seconds <= 0) {
                    minutes--;
                    seconds = 59;
                }
                else if (seconds >= 0) {
                    seconds --;
                }

                hundredths = 100;
            }

            timeLeft -= Time.deltaTime;
            slider.value = timeLeft;
            // The Lerp t is timeLeft / 15 and Color.Lerp clamps it, so colours stay at the max
            // colour while more than 15 seconds remain after hearts.
            fillImage.color = Color.Lerp(MIN_TIMER_COLOR, MAX_TIMER_COLOR, timeLeft / 15f);

            // Runs on every frame that timeLeft is at or below zero while counting is on, not only
            // the first such frame.
            if (timeLeft <= 0 && timerEnd != null) {
                timerEnd();
                seconds = 0;
                hundredths = 0;
            }

            double digit2 = System.Math.Round(hundredths, 2);
            // Above 5 seconds only whole seconds show; from 5 down the label adds hundredths with
            // a leading zero below 10, e.g. 3 seconds and 7.25 hundredths give 3:07.25".
            if (seconds <= 5) {
                if (digit2 < 10) {
                    countLbl.text = string.Format("{0}:{1}\"", seconds, "0" + System.Math.Round(hundredths, 2));
                } else {
                    countLbl.text = string.Format("{0}:{1}\"", seconds, System.Math.Round(hundredths, 2));
                }
            } else {
                countLbl.text = string.Format("{0}", seconds);
            }

            countLbl.color = Color.Lerp(MIN_TEXT_COLOR, MAX_TEXT_COLOR, timeLeft / 15f);
        }
    }

    public void StartTimer(Action OnTimerFinish) {
        isStart = true;
        timerEnd = OnTimerFinish;
    }

    public void ResumeTimer() {
        if (timerEnd != null) {
            isStart = true;
        }
    }

    public void StopTimer() {
        if (timerEnd != null) {
            isStart = false;
        }
    }

    public void UseHeart() {
        if (PlayerInfo.heartCount > 0)
        {
            GameObject.Find("SFXManager").GetComponent<SFXManager>().PlaySFX(SFXType.Common);
            // Adds three seconds to the countdown, the label and the slider's range together, so
            // the bar can hold the longer time.
            timeLeft += 3;
            seconds += 3;
            slider.maxValue += 3f;

            // Spends the heart and passes the new count to PlayerInfo.UpdateHeartCount.
            PlayerInfo.heartCount -= 1;
            PlayerInfo.UpdateHeartCount(PlayerInfo.heartCount);
        }
    }
}
