using UnityEngine;
using UnityEngine.UI;

public class UISpotlightMode : MonoBehaviour {
	
	public UISpotlightHandler spotlightHandler;
	public GameObject spotlightMask;
	public Transform staticLayout;
	public GridLayoutGroup gLayout; // for grid layout group cell size and constraint

	public void InitSpotlightMode(System.Action OnInitCompleted) {
		spotlightMask.SetActive (true); // show spotlight mask

		// avoid stage over 100
		int currentStage = StageInfo.currentStage;
		if (currentStage > 100) {
			currentStage = 100;
		}
		// Stage index from 1 to 25, as in the other modes; it also picks the spotlight size.
		int dictIndex = (int)System.Math.Ceiling (currentStage / 4.0);

		// count current stage total cat
		int remainCat = StageInfo.staticTotalCat[dictIndex];

		// extract info
		gLayout.cellSize = new Vector2 (StageInfo.staticGridSize[(int)System.Math.Ceiling (currentStage / 4.0)], StageInfo.staticGridSize[(int)System.Math.Ceiling (currentStage / 4.0)]);
		gLayout.constraintCount = StageInfo.staticColumn[(int)System.Math.Ceiling (currentStage / 4.0)];

		// decide which type of fake cat
		CatType fakeCatType;
		switch(StageInfo.targetCatType) {
		case CatType.NORMAL:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
			break;
		case CatType.COLOR:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
			break;
		case CatType.POSE_1:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
			break;
		case CatType.POSE_2:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
			break;
		case CatType.ANIMATION_TYPE_1:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(4, 5).ToString());
			break;
		case CatType.ANIMATION_TYPE_2:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(4, 5).ToString());
			break;
		default:
			fakeCatType = CatType.NORMAL;
			break;
		}
		while (fakeCatType == StageInfo.targetCatType) { // avoid generate same type
			switch(StageInfo.targetCatType) {
			case CatType.NORMAL:
				fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
				break;
			case CatType.COLOR:
				fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
				break;
			case CatType.POSE_1:
				fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
				break;
			case CatType.POSE_2:
				fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(0, 4).ToString());
				break;
			case CatType.ANIMATION_TYPE_1:
				if (fakeCatType == CatType.ANIMATION_TYPE_1) {
					fakeCatType = CatType.ANIMATION_TYPE_2;
				} else {
					fakeCatType = CatType.ANIMATION_TYPE_1;
				}
				break;
			case CatType.ANIMATION_TYPE_2:
				if (fakeCatType == CatType.ANIMATION_TYPE_1) {
					fakeCatType = CatType.ANIMATION_TYPE_2;
				} else {
					fakeCatType = CatType.ANIMATION_TYPE_1;
				}
				break;
			}
		}

		// begin spawning
		for (int i = 0; i < remainCat; ++i) { // for each loop
			GameObject catObj = Instantiate (Resources.Load ("Prefabs/IngameCat") as GameObject); // instantiate cat
			catObj.transform.SetParent (staticLayout); // dock to the card layout
			catObj.transform.localScale = Vector3.one; // exact scale
			catObj.transform.localPosition = Vector3.zero; // reset child position, grid layout group will arrange by itself
			// The target is spawned last and then moved to a random sibling slot among all cards.
			if (i == remainCat - 1) { // 1 of card will be target cat
				catObj.GetComponent <CatObject> ().InitCat (StageInfo.targetCatType, StageInfo.catId);
				catObj.transform.SetSiblingIndex (Random.Range(0, staticLayout.childCount )); // random position to shuffer card
			} else {
				catObj.GetComponent <CatObject> ().InitCat (fakeCatType, StageInfo.catId);
			}
		}

		// let GameBehaviour know spotlight mode is ready, so it can start the timer
		OnInitCompleted.Invoke();
		spotlightHandler.InitSpotlight (StageInfo.spotlightSize [dictIndex]); // init spotlight in tile view
		gameObject.SetActive (true); // show spotlight mode
	}

	// set spotlight size to biggest, because static mode grid layout will change position when shuffing
	public void SpotlightEndGame() {
		// 9999 makes the spotlight big enough to show the whole grid.
		spotlightHandler.SetSpotlightSize (9999);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
