/*
 * Shows one cat on a UI Image and judges taps on it against the stage target held in StageInfo.
 * InitCat picks the sprite from type and catId through CatConstants, while the two animation types
 * load a list of frames and flip between them on a timer. The two-argument InitCat also sets the
 * Rigidbody2D and collider to suit StageInfo.gameType. A tap on the target cat calls OnWinStage on
 * the GameBehaviour of the RootCanvas object. Any other tap calls OnLoseStage and then asks every
 * object tagged IngameCat to mark itself if it is the target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class CatObject : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler {

	[SerializeField]
	public CatType type;
	[SerializeField]
	private int catId;
	private int curIndex = 0;
	private bool isDragging = false;
	/// <summary>
	/// Set from OnBeginDrag until OnEndDrag, so a click reported while a drag is under way neither
	/// wins nor loses the stage.
	/// </summary>
	private bool ignoreClick = false;
	[SerializeField]
	private List<Sprite> animatedSprites = new List<Sprite>();
	[SerializeField]
	private Image notifyImage;
	/// <summary>
	/// Uses the catId the object already holds, such as one set in the Inspector, and leaves the
	/// physics settings as they are.
	/// </summary>
	public void InitCat(CatType type) {
		this.type = type;

		switch(type) {
		case CatType.NORMAL:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.COLOR:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.POSE_1:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.POSE_2:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.ANIMATION_TYPE_1:
		case CatType.ANIMATION_TYPE_2:
			CreateAnimation();
			break;
		}
	}

	public void InitCat(CatType type, int catId) {
		this.type = type;
		this.catId = catId;

		switch(type) {
		case CatType.NORMAL:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.COLOR:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.POSE_1:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.POSE_2:
			GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(type, catId));
			break;
		case CatType.ANIMATION_TYPE_1:
		case CatType.ANIMATION_TYPE_2:
			CreateAnimation();
			break;
		}

		// CirclePath cats are placed by setting their position, so the body is made kinematic and
		// the collider is turned off. MotionGrid and Gravity keep the body as the prefab has it,
		// and every other mode only makes it kinematic.
		switch(StageInfo.gameType) {
		case GameType.MotionGrid:
			break;
		case GameType.Gravity:
			break;
		case GameType.CirclePath:
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<CircleCollider2D>().enabled = false;
			break;
		default:
			GetComponent<Rigidbody2D>().isKinematic = true;
			break;
		}
	}

	private void CreateAnimation() {
		switch(type) {
		case CatType.ANIMATION_TYPE_1:
		case CatType.ANIMATION_TYPE_2:
			foreach(string filename in CatConstants.GetAnimatedFileNames(type, catId)) {
				animatedSprites.Add(CatConstants.LoadStaticImageFromResource(filename));
			}
			break;
		}
		// Shows the frame at curIndex, 0 at first, right away, since the timer's first flip comes
		// one second later.
		GetComponent<Image>().sprite = animatedSprites[curIndex];
		// The repeat interval is drawn once per cat, between 0.1 and 2 seconds, so animated cats
		// do not flip in step.
		InvokeRepeating("AnimateCat", 1.0f, UnityEngine.Random.Range(0.1f, 2.0f));
	}

	/// <summary>
	/// Only the first two frames are shown: curIndex 0, 1, 2, 3 gives frames 0, 1, 0, 1.
	/// </summary>
	private void AnimateCat() {
		GetComponent<Image>().sprite = animatedSprites[(curIndex++)%2];
	}
	
	// Use this for initialization
	void Start () {
		switch(StageInfo.gameType) {
		case GameType.StaticGrid:
			break;
		case GameType.MotionGrid:
			break;
		case GameType.Gravity:
			break;
		case GameType.CirclePath:
			break;
		case GameType.Spotlight:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(StageInfo.gameType) {
		case GameType.StaticGrid:
			break;
		case GameType.MotionGrid:
			break;
		case GameType.Gravity:
			// Keeps the collider at half the cat's width each frame, so a width of 120 gives a
			// radius of 60.
			GetComponent<CircleCollider2D>().radius = GetComponent<RectTransform>().sizeDelta.x / 2f;
			break;
		case GameType.CirclePath:
			break;
		case GameType.Spotlight:
			break;
		}
	}

	/// <summary>
	/// Removes every cat except the one whose type and catId both match the stage target.
	/// </summary>
	public void CheckAndDestroy() {
		if(StageInfo.catId == catId && StageInfo.targetCatType == type) {
			return;
		}else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Turns on notifyImage only for the target cat and leaves the other cats as they are.
	/// </summary>
	public void CheckAndNotify() {
		if(StageInfo.catId == catId && StageInfo.targetCatType == type) {
			notifyImage.gameObject.SetActive(true);
		}else {
			
		}
	}

	#region IPointerClickHandler implementation
	public void OnPointerClick (PointerEventData eventData)
	{
		if(!ignoreClick) {
			if(type == StageInfo.targetCatType && catId == StageInfo.catId) {
				Debug.Log("Bingo : " + StageInfo.targetCatType + "," + StageInfo.catId);
				GameObject.Find("RootCanvas").GetComponent<GameBehaviour>().OnWinStage();
			}else {
				Debug.Log("Wrongggggggg : " + StageInfo.targetCatType + "," + StageInfo.catId);
				GameObject.Find("RootCanvas").GetComponent<GameBehaviour>().OnLoseStage();
				// Each tagged cat checks itself, so after a wrong tap the target cat is marked.
				GameObject[] cats = GameObject.FindGameObjectsWithTag("IngameCat");
				foreach(GameObject ingameCat in cats) {
					ingameCat.GetComponent<CatObject>().CheckAndNotify();
				}
			}
		}
	}
	#endregion
	#region IBeginDragHandler implementation
	public void OnBeginDrag (PointerEventData eventData)
	{
		Debug.Log("Start Drag");
		isDragging = true;
		ignoreClick = true;
	}
	#endregion
	#region IDragHandler implementation
	public void OnDrag (PointerEventData eventData)
	{
		Debug.Log("Drag");
	}
	#endregion
	#region IEndDragHandler implementation
	public void OnEndDrag (PointerEventData eventData)
	{
		Debug.Log("End Drag");
		isDragging = false;
		ignoreClick = false;
	}
	#endregion
}
