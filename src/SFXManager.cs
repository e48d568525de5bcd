/*
 * Plays sound effects from one object that persists across scenes. Init finds that object or
 * creates it from Prefabs/SFXManager, and PlaySFX sets a clip on its AudioSource. Sound is
 * switched on or off through a volume of 1 or 0, and the setting is kept in PlayerInfo.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {
	public static SFXManager instance;
	public AudioClip posSFX;
	public AudioClip negSFX;
	public AudioClip commonSFX;
	public AudioClip[] clips;

	private AudioSource audio;

	private bool isOn = true;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Init() {
		if(GameObject.Find("SFXManager") == null) {
			GameObject root = Instantiate(Resources.Load ("Prefabs/SFXManager",typeof(GameObject))) as GameObject;
			// The name lets later Init calls find this object instead of making another.
			root.name = "SFXManager";
			instance = root.GetComponent<SFXManager>();
			DontDestroyOnLoad (root);
		} else {
			instance = GameObject.Find ("SFXManager").GetComponent<SFXManager>();
		}
	}

	public void PlaySFX(SFXType type) {
		switch(type) {
		case SFXType.Negative:
			audio.clip = negSFX;
			audio.Play();
			break;
		case SFXType.Positive:
			audio.clip = posSFX;
			audio.Play();
			break;
		case SFXType.Common:
			break;
		case SFXType.Select:
			// The int Range excludes its upper bound, so any index of clips can be drawn.
			int randClips = Random.Range(0, clips.Length);
			audio.clip = clips[randClips];
			audio.Play();
			break;
		}
	}

	// follow the loaded sound setting
	public void LoadSound() {
		isOn = PlayerInfo.soundFx == 1;
		GetComponent<AudioSource>().volume = isOn ? 1 : 0;
	}

	// toggle and save the sound setting
	public void ToggleSound() {
		if(isOn) {
			PlayerInfo.UpdateSoundEffect(false);
			audio.volume = 0;
			isOn = false;
		}else {
			PlayerInfo.UpdateSoundEffect(true);
			audio.volume = 1;
			isOn = true;
		}
	}
}
