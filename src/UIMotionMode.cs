using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMotionMode : MonoBehaviour {

	public GridLayoutGroup gLayout; // for grid layout group cell size and constraint
	private bool isTargetAppeared;

	// define available type list
	 private Dictionary<CatType, int> catTypeDict = new Dictionary<CatType, int>()
	{
		{CatType.NORMAL, 0},
		{CatType.COLOR, 0},
		{CatType.POSE_1, 0},
		{CatType.POSE_2, 0},
		{CatType.ANIMATION_TYPE_1, 0},
		{CatType.ANIMATION_TYPE_2, 0}	                 
	}; 

	// init motion mode
	public void InitMotionGameMode(System.Action OnMotionGridInitCompleted) {
		
		// avoid stage over 100
		int currentStage = StageInfo.currentStage;
		if (currentStage >= 100) {
			currentStage = 100;
		}

		// extract stage info
		gLayout.cellSize = new Vector2 (StageInfo.staticGridSize [(int)System.Math.Ceiling (currentStage / 4.0)], StageInfo.staticGridSize [(int)System.Math.Ceiling (currentStage / 4.0)]);
		gLayout.constraintCount = StageInfo.staticColumn [(int)System.Math.Ceiling (currentStage / 4.0)];

		// decide which fake cat should be
		CatType fakeCatType;
		switch(StageInfo.targetCatType) {
		case CatType.NORMAL:
			// Picks one of the first four CatType members numbered 0 to 3; the loop below rerolls
			// until it differs from the target.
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
			// Always gives the member numbered 4 because the int upper bound is exclusive.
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
				// The two animation types swap with each other, so the reroll ends after one step.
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

		// spawning
		int remainCat = StageInfo.staticTotalCat [(int)System.Math.Ceiling (currentStage / 4.0)]; // total spawning cat number base on stage info
		for (int i = 0; i < remainCat; ++i) { // for loop to spawn cat
			GameObject catObj = Instantiate (Resources.Load ("Prefabs/IngameCat") as GameObject); // instantiate the cat
			catObj.transform.SetParent (gameObject.transform); // dock to the static mode card layout
			catObj.transform.localScale = Vector3.one; // exact local scale
			catObj.transform.localPosition = Vector3.zero; // reset to zero will be arrange by GridLayoutGroup
			catObj.AddComponent<MovableCat> (); // make it movable
			// The target is spawned last and then moved to a random sibling index, so its grid
			// cell is random while the fakes keep their order.
			if (i == remainCat - 1) { // 1 of card will be the target one
				catObj.GetComponent <CatObject> ().InitCat (StageInfo.targetCatType, StageInfo.catId);
				// childCount already counts the target, so every slot, including staying last, can
				// be picked.
				catObj.transform.SetSiblingIndex (Random.Range (0, gameObject.transform.childCount)); // shuffer the card position
			} else {
				catObj.GetComponent <CatObject> ().InitCat (fakeCatType, StageInfo.catId);
			}
		}
		gameObject.SetActive(true); // show  motion mode
		// Height is cell height times the rows the grid lays out, e.g. 10 cats in 4 columns gives 3 rows.
		gameObject.GetComponent<BoxCollider2D> ().size = new Vector2 (gLayout.cellSize.x * gLayout.constraintCount, gLayout.cellSize.y * Mathf.CeilToInt((float)remainCat/(float)gLayout.constraintCount)); // resize card layout

		// let GameBehaviour know motion mode is ready, so it can start the timer
		OnMotionGridInitCompleted.Invoke();
	}

	//  not used
	private CatType GetRandomableCatType (int remainTile) {
		// random type
		CatType randType = CatType.NORMAL;

		// return random
		return randType;
		
	}

	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

}
