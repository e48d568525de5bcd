/*
 * Gives a cat on a motion grid a random spin or size pulse, chosen when it starts. Start turns
 * physics off and draws a direction and a speed. Each frame, ChangeRotate or ChangeSize moves the
 * goal angle or goal scale, and Update eases the transform part of the way toward that goal.
 * Update then sizes the collider to match the cat's width.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CatObject))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class MovableCat : MonoBehaviour {
	public MotionType motionType;

	private Vector3 targetScale;
	private Vector3 baseScale;
	public float startRotate = 0f;
	private Vector3 targetRotate;
	private Vector3 baseRotate;
	public float currRotate = 0f;

	public float scaleSpeed = 10f;
	public float maxSize = 1.2f;
	public float minSize = 0.8f;
	public float startSize = 1f;
	public int scaleDirection = 1;

	public float rotateSpeed = 10f;
	public float maxRotate = 360f;
	public float minRotate = -360f;
	public int rotateDirection = 1;

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<CircleCollider2D>().enabled = false;

		// Animated cat types get zero speeds, so the lerp factor in Update is 0 and their rotation
		// and scale stay unchanged.
		switch(GetComponent<CatObject>().type) {
		case CatType.NORMAL:
		case CatType.COLOR:
		case CatType.POSE_1:
		case CatType.POSE_2:
			// Random.Range(0, 2) with ints gives 0 or 1, which is parsed as the MotionType with
			// that underlying value.
			motionType = (MotionType) System.Enum.Parse(typeof(MotionType), UnityEngine.Random.Range(0, 2) + "");
			//scale
			this.scaleDirection = UnityEngine.Random.Range(-1, 2);
			this.scaleSpeed = UnityEngine.Random.Range(1f, 1.5f);

			this.baseScale = this.transform.localScale;
			this.targetScale = this.baseScale * this.startSize;
			//rotate
			this.rotateDirection = UnityEngine.Random.Range(-1, 2);
			this.rotateSpeed =  UnityEngine.Random.Range(1f, 5f);

			this.baseRotate = new Vector3(
				this.transform.localRotation.x,
				this.transform.localRotation.y,
				this.transform.localRotation.z
				);
			this.targetRotate = this.baseRotate * this.startRotate;
			break;
		case CatType.ANIMATION_TYPE_1:
		case CatType.ANIMATION_TYPE_2:
			this.scaleSpeed = 0f;
			this.rotateSpeed = 0f;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(this.motionType) {
		case MotionType.Rotate:
			ChangeRotate();
			// The lerp factor is rotateSpeed times the frame time. At a speed of 2 and 0.016 s,
			// each frame covers about 3% of the remaining angle.
			this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, Quaternion.Euler(new Vector3(0f, 0f, currRotate)), rotateSpeed * Time.deltaTime);
			break;
		case MotionType.Scale:
			ChangeSize();
			this.transform.localScale = Vector3.Lerp(this.transform.localScale, this.targetScale, scaleSpeed * Time.deltaTime);
			break;
		}

		GetComponent<CircleCollider2D>().radius = GetComponent<RectTransform>().rect.width / 2f;
	}

	void ChangeSize() {
		if(this.scaleDirection <= -1) {
			if(this.transform.localScale.x <= this.minSize && this.transform.localScale.y <= this.minSize) {
				this.scaleDirection *= -1;
			}else {
				this.targetScale = this.baseScale * this.scaleSpeed * this.scaleDirection;
			}
		}else if(this.scaleDirection >= 1) {
			if(this.transform.localScale.x >= this.maxSize && this.transform.localScale.y >= this.maxSize) {
				this.scaleDirection *= -1;
			}else {
				// Aims past maxSize, as shrinking aims past minSize, so the lerp reaches it and turns.
				this.targetScale = this.baseScale * this.maxSize * this.scaleSpeed * this.scaleDirection;
			}
		}
	}

	/// <summary>
	/// Moves the goal angle by rotateSpeed degrees each frame and turns back at the limits. At a
	/// speed of 5, going from 0 to 360 takes 72 frames.
	/// </summary>
	void ChangeRotate() {
		if(this.rotateDirection <= -1) {
			//Anti Clockwise
			if(this.currRotate <= this.minRotate) {
				this.rotateDirection *= -1;
			}else {
				currRotate -= rotateSpeed;
			}
		}else if(this.rotateDirection >= 1) {
			if(this.currRotate >= this.maxRotate) {
				this.rotateDirection *= -1;
			}else {
				currRotate += rotateSpeed;
			}
		}
	}
}
