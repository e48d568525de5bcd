/*
 * Pushes a cat's Rigidbody2D using the device accelerometer. A smoothed reading is updated each
 * frame. A sharp change from it counts as a shake and gives a strong push; otherwise the cat is
 * pushed gently along the tilt.
 */
using UnityEngine;

[RequireComponent(typeof(CatObject))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class ShakeableCat : MonoBehaviour {
	private float lowPassFilterFactor;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;

	private float accelerometerUpdateInterval = (1.0f / 60.0f);
	private float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 2.0f;

	private Vector3 lowPassValue = Vector3.zero;

	// Use this for initialization
	void Start () {
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// Squared once so that it can be compared with sqrMagnitude: a threshold of 2 becomes 4.
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<CircleCollider2D>().radius = GetComponent<RectTransform>().rect.width / 2f;
		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
		deltaAcceleration = acceleration - lowPassValue;
		
		// For example, a change of (1.5, 1.5, 0) has a sqrMagnitude of 4.5, at or above 4, so the
		// force applied is (4500, 4500).
		if(deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
			GetComponent<Rigidbody2D>().AddForce(new Vector2(deltaAcceleration.x * 3000f, deltaAcceleration.y * 3000f));
			Debug.Log("Shake event detected at time "+Time.time+"; Force: " + deltaAcceleration.x + ", " + deltaAcceleration.y);
		}else {
			GetComponent<Rigidbody2D>().AddForce(new Vector2(Input.acceleration.x * 1000f, Input.acceleration.y * 1000f));
		}
	}
}
