using UnityEngine;
using UnityEngine.UI;

public class UINotifyPanel : MonoBehaviour {
	public UIEndGame endGamePanel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// show it
	public void ShowNotify() {
		gameObject.SetActive (true);
	}

	// close first, then call endgame ui
	public void ShowEndGame() {
		// Throws if no SFXManager object exists in the scene.
		GameObject.Find ("SFXManager").GetComponent<SFXManager>().PlaySFX(SFXType.Common);
		gameObject.SetActive (false);
		endGamePanel.EndGame ();
	}
}
