using UnityEngine;

public class Test : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the high stage, refreshed every frame.
		GetComponent<UnityEngine.UI.Text>().text = PlayerInfo.highStage + string.Empty;
	}
}
