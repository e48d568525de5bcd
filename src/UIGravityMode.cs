using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGravityMode : MonoBehaviour {

	public Transform[] spawningPoints; // spawning point list

	private bool isGameEnd = false; // to cut off the cat generate process

	public void InitGravityMode(System.Action OnInitCompleted) {
		gameObject.SetActive (true); // show gravity mode


		StartCoroutine (GenerateCat (OnInitCompleted)); // generate cat
	}

	// generate default cat and target cat by stage info
	private IEnumerator GenerateCat(System.Action OnInitCompleted) {
		// avoid current stage over 100
		int currentStage = StageInfo.currentStage;
		if (currentStage > 100) {
			currentStage = 100;
		}
		// Stages 1-4 map to index 1, 5-8 to 2, and so on; stage 100 gives 25, so the StageInfo
		// tables are read from index 1 to 25 and stage 0 would read index 0.
		int dictIndex = (int)(System.Math.Ceiling (currentStage / 4.0)); // current stage interval
		int totalCat = StageInfo.gravityTotalCat [dictIndex]; // total cat generate amount
		// decide which type fake cat will be
		CatType fakeCatType;
		switch(StageInfo.targetCatType) {
		case CatType.NORMAL:
			// Random.Range with ints excludes the upper bound, so this picks values 0 to 3, which
			// Enum.Parse turns into the first four CatType members by number.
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
			// Range(4, 5) can only return 4, so the first pick is always the enum member numbered
			// 4.
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(4, 5).ToString());
			break;
		case CatType.ANIMATION_TYPE_2:
			fakeCatType = (CatType)System.Enum.Parse (typeof(CatType), Random.Range(4, 5).ToString());
			break;
		default:
			fakeCatType = CatType.NORMAL;
			break;
		}
		// Loops until the fake type differs from the target, so a round never has fakes that match
		// the target cat.
		while (fakeCatType == StageInfo.targetCatType) { // avoid genreate same type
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
				// For animation targets the fake swaps between the two animation types, which ends
				// the loop after one pass.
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
		// Chosen from 0 to totalCat - 1, so the target is always among the cats the loop would
		// spawn if the round does not end early.
		int targetCatIndex = Random.Range (0, totalCat); // random decide where to genreate target cat

		// loop to spawn cat
		for (int i = 0; i < totalCat; ++i) {
			yield return new WaitForSeconds (0.05f); // spawning interval

			// Checked after the wait, so a round that ends during the delay spawns no further
			// cats.
			if (isGameEnd) { // if one of cat in groups was touch or render out, stop spawning
				break;
			}

			int randIndex = Random.Range (0, spawningPoints.Length); // random spawn point
			GameObject catObj = Instantiate (Resources.Load ("Prefabs/IngameCat") as GameObject); // instoantiate a cat
			catObj.GetComponent <Rigidbody2D> ().gravityScale = Random.Range (2f, 4f); // let it fall
			catObj.transform.SetParent (gameObject.transform); // dock to the gravity mode
			catObj.transform.localPosition = spawningPoints [randIndex].transform.localPosition; // random spawn
			catObj.transform.localScale = Vector3.one; // exact scale
			// Layer 12 is set on every falling cat; physics and raycast filtering by layer depend
			// on this number.
			catObj.layer = 12; // dynamic layer
			catObj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (StageInfo.gravityCatSize [dictIndex], StageInfo.gravityCatSize [dictIndex]); // decide accroding to stage
			// The random push of up to 10000 on each axis spreads cats sideways, so ones from the
			// same spawn point do not stack.
			catObj.GetComponent <Rigidbody2D> ().AddForce (new Vector2 (Random.Range(-10000f, 10000f), Random.Range(-10000f, 10000f))); // let it fall land 
			catObj.AddComponent <ShakeableCat> (); // let it shakable

			if (i == targetCatIndex) {  // is target cat ?
				// The callback runs when the target spawns rather than when spawning ends, and
				// never runs if the round ends before the target index.
				OnInitCompleted.Invoke (); // initilized the target cat
				catObj.GetComponent <CatObject>().InitCat (StageInfo.targetCatType, StageInfo.catId);
			} else {
				catObj.GetComponent <CatObject>().InitCat (fakeCatType, StageInfo.catId);
			}
		}
	}

	// cut off the process, used by GameBehaviour
	public void SetGameEnd(bool target) {
		isGameEnd = target;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
