using UnityEngine;
using UnityEngine.UI;

public class UISoundToggle : MonoBehaviour {

	[SerializeField] private Sprite[] status;
	private SFXManager sfx;

	// Use this for initialization
	void Start () {
		sfx = GameObject.Find ("SFXManager").GetComponent<SFXManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// depends on volume toggle image display
		if (sfx.gameObject.GetComponent<AudioSource> ().volume == 0.0f) {
			GetComponent<Image>().overrideSprite = status [0];
		} else if (sfx.gameObject.GetComponent<AudioSource> ().volume == 1.0f) {
			GetComponent<Image>().overrideSprite = status [1];
		}
	}
}
