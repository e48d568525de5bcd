/*
 * Builds the static game board. The stage number, capped at 100, selects a cell size, a column
 * count and a cat count from StageInfo tables indexed by ceil(stage / 4). The method then picks a
 * secondary cat type that differs from the target type and fills the grid with it. Last it adds
 * one target cat at a random sibling position. The completion callback runs before the board
 * object is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIStaticMode : MonoBehaviour {

	public GridLayoutGroup gLayout;

	private bool isTargetAppeared;
	private Dictionary<CatType, int> catTypeDict = new Dictionary<CatType, int> {
		{ CatType.NORMAL, 0 },
		{ CatType.COLOR, 0 },
		{ CatType.POSE_1, 0 },
		{ CatType.POSE_2, 0 },
		{ CatType.ANIMATION_TYPE_1, 0 },
		{ CatType.ANIMATION_TYPE_2, 0 }
	};
		
	public void InitStaticGameMode(Action OnStaticGameModeInitCompleted) {
		int currentStage = StageInfo.currentStage;
		if (currentStage >= 100) {
			currentStage = 100;
		}
		// The table index is ceil(stage / 4): stages 1–4 give 1, stage 5 gives 2, and stage 100
		// gives 25. The tables therefore need at least 26 entries.
		gLayout.cellSize = new Vector2(StageInfo.staticGridSize[(int)Math.Ceiling(currentStage / 4d)], StageInfo.staticGridSize[(int)Math.Ceiling(currentStage / 4d)]);
		gLayout.constraintCount = StageInfo.staticColumn[(int)Math.Ceiling(currentStage / 4d)];
		CatType secondaryCatType;
		switch (StageInfo.targetCatType) {
		case CatType.NORMAL:
		case CatType.COLOR:
		case CatType.POSE_1:
		case CatType.POSE_2:
			// Enum.Parse on a numeric string gives the member with that underlying value. Range(0,
			// 4) excludes 4, so the values run from 0 to 3. Range(4, 5) below always yields 4.
			secondaryCatType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(0, 4).ToString());
			break;
		case CatType.ANIMATION_TYPE_1:
		case CatType.ANIMATION_TYPE_2:
			secondaryCatType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(4, 5).ToString());
			break;
		default:
			secondaryCatType = CatType.NORMAL;
			break;
		}
		// For animation targets the loop swaps between the two animation types, so one pass always
		// ends it. Other targets keep redrawing from 0–3 until the result differs.
		while (secondaryCatType == StageInfo.targetCatType) {
			switch (StageInfo.targetCatType) {
			case CatType.NORMAL:
			case CatType.COLOR:
			case CatType.POSE_1:
			case CatType.POSE_2:
				secondaryCatType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(0, 4).ToString());
				break;
			case CatType.ANIMATION_TYPE_1:
			case CatType.ANIMATION_TYPE_2:
				if (secondaryCatType == CatType.ANIMATION_TYPE_1) {
					secondaryCatType = CatType.ANIMATION_TYPE_2;
				} else {
					secondaryCatType = CatType.ANIMATION_TYPE_1;
				}
				break;
			}
		}
		int length = StageInfo.staticTotalCat[(int)Math.Ceiling(currentStage / 4d)];
		for (int i = 0; i < length; i++) {
			GameObject catObject = GameObject.Instantiate(Resources.Load("Prefabs/IngameCat") as GameObject);
			catObject.transform.SetParent(gameObject.transform);
			catObject.transform.localScale = Vector3.one;
			catObject.transform.localPosition = Vector3.zero;
			// Only the last cat created uses the target type. Moving it to a random sibling index
			// from 0 to childCount − 1, which includes itself, places it in a random grid cell,
			// because the layout orders cells by sibling index.
			if (i == length - 1) {
				catObject.GetComponent<CatObject>().InitCat(StageInfo.targetCatType, StageInfo.catId);
				catObject.transform.SetSiblingIndex(UnityEngine.Random.Range(0, gameObject.transform.childCount));
			} else {
				catObject.GetComponent<CatObject>().InitCat(secondaryCatType, StageInfo.catId);
			}
		}
		OnStaticGameModeInitCompleted();
		gameObject.SetActive(true);
	}

	private CatType GetRandomableCatType(int remainTile) {
		CatType catType = CatType.NORMAL;

		return catType;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
