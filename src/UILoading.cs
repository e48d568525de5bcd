using UnityEngine;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Loads asynchronously and does not wait, so this call returns before the scene switch.
	/// </summary>
	public void LoadMain() {
		SceneManager.LoadSceneAsync ("MainScene");
	}
}
