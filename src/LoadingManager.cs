/*
 * Shows and hides a loading overlay made from the Resources prefab Prefabs/LoadingCanvas and found
 * by its object name, LoadingCanvas, so repeated ShowLoading calls make only one overlay.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {
	public static LoadingManager instance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void ShowLoading() {
		if(GameObject.Find("LoadingCanvas") == null) {
			GameObject loadingCanvasObject = Instantiate(Resources.Load ("Prefabs/LoadingCanvas",typeof(GameObject))) as GameObject;
			loadingCanvasObject.name = "LoadingCanvas";
			instance = loadingCanvasObject.GetComponent<LoadingManager>();
		}
	}

	public static void DismissLoading() {
		if(GameObject.Find("LoadingCanvas") != null) {
			Destroy(GameObject.Find("LoadingCanvas"));
		}
	}
}
