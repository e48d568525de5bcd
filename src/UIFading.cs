using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen overlay image toward opaque (1) or clear (-1), frame by frame.
/// </summary>
public class UIFading : MonoBehaviour {

	public Image fadeImage;
	public float fadeSpeed = 2f;

	private int fadeDir = 0;

	// Update is called once per frame
	void Update () {
		Color color = fadeImage.color;
		color.a = Mathf.Clamp01(color.a + fadeDir * fadeSpeed * Time.deltaTime);
		fadeImage.color = color;
	}

	// returns the seconds the fade takes
	public float BeginFade(int direction) {
		fadeDir = direction;
		return 1f / fadeSpeed;
	}
}
