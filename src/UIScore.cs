/*
 * Animates a score counter in a Text: SetCurPlayerUIScore sets the target score and a per-frame
 * step, and Update moves displayScore by that step each frame until it reaches score, redrawing
 * the text. SetNextPlayerUIScore jumps straight to a value with no animation.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIScore : MonoBehaviour
{

    public int score;
    public int displayScore;
    public int growthRate;
    public int fontSize;
    const float animationTime = 1000f;
    [Range(1,5)]
    public float growthRateMultiply = 1f;

    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = "" + displayScore;
    }

    // Update is called once per frame
    void Update()
    {
        if (displayScore != score)
        {
			displayScore += growthRate;
            // A step can pass the target, so the count snaps to score on overshoot in either
            // direction.
            if (growthRate < 0 && displayScore < score)
            {
                displayScore = score;
            }
            else if (growthRate > 0 && displayScore > score)
            {
                displayScore = score;
            }
        }
        else
        {
            
        }
        GetComponent<Text>().text = "" + displayScore;
    }

    public void SetCurPlayerUIScore(int targetScore)
    {
		// For example, a gap of 500 at deltaTime 0.02 gives 500/1000/0.02 = 25 per frame; rates
		// between -1 and 1 become ±5 so that small gaps still move.
		float originalRate = (targetScore - displayScore) / animationTime / Time.deltaTime * growthRateMultiply;
		if (originalRate < 0f && originalRate > -1f) {
			growthRate = -5;
		} else if (originalRate > 0f && originalRate < 1f) {
			growthRate = 5;
		}
		else {
			growthRate = Mathf.CeilToInt (originalRate);
		}
        score = targetScore;
    }

    public void SetNextPlayerUIScore(int targetScore)
    {
        score = targetScore;
        displayScore = targetScore;
    }
}
