using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Rigidbody2D))]
[RequireComponent (typeof (CircleCollider2D))]
public class UISpotlightHandler : MonoBehaviour {
	private float lowPassFilterFactor;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private float accelerometerUpdateInterval = 1.0f / 60.0f;
	private float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 0.3f;
	private Vector3 lowPassValue = Vector3.zero;

	// set spotlight size by gridlayout x
	public void InitSpotlight(int sizeY) {
		float multiplier = 1.5f;
		// Width is 1.5 times the height, e.g. 200 gives 300 by 200.
		GetComponent<RectTransform> ().sizeDelta = new Vector2 (multiplier * sizeY, sizeY);
	}

	// set spotlight size by gridlayout x
	public void SetSpotlightSize(int sizeY) {
		float multiplier = 1.5f;
		GetComponent<RectTransform> ().sizeDelta = new Vector2 (multiplier * sizeY, sizeY);
	}

	// Use this for initialization
	void Start () {
		// Gives a filter factor of 1/60 from a 60 Hz interval and a 1 second kernel.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// Squared so it can be compared against squared magnitudes without a square root.
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}

	// Update is called once per frame
	// collider follow spotlight size
	void Update () {
		acceleration = Input.acceleration;
		// Radius is a quarter of the width, e.g. 300 wide gives radius 75, kept in step with any
		// resize.
		GetComponent<CircleCollider2D> ().radius = GetComponent<RectTransform> ().rect.width / 4f;
	}
}
