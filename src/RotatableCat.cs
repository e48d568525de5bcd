/*
 * Moves a cat around an ellipse centred on its parent. InitRotatableCat sets the radii for the
 * circle size and draws a speed, a direction and an offset. Update advances an angle and places
 * the cat at the cosine and sine of it.
 */
using UnityEngine;

[RequireComponent(typeof(CatObject))]
public class RotatableCat : MonoBehaviour {
	//4 side circle path
	private float timeCount = 0.0f;
	public float speed;
	public float width;
	public float height;
	private bool isTarget = false;
	public int direction = 1;
	private float startOffset = 1f;

	public void InitRotatableCat(CircleType circleType, bool isTarget = false,  int direction = 1) {
		this.isTarget = isTarget;
		this.direction = direction;
		this.startOffset = UnityEngine.Random.Range(-0.5f, 0.5f);
		// The values 0 to 100 give 51 chances of 1 and 50 chances of -1, and the result replaces
		// the direction passed in.
		int rand = UnityEngine.Random.Range(0, 101);
		if(rand <= 50)
			this.direction = 1;
		else
			this.direction = -1;

		switch(circleType) {
		case CircleType.Small:
			width = 150f;
			height = 210f;
			if(!isTarget) 
				speed = UnityEngine.Random.Range(1f, 2f);
			else
				speed = UnityEngine.Random.Range(2f, 4f);
			break;
		case CircleType.Mid:
			width = 300f;
			height = 420f;
			if(!isTarget) 
				speed = UnityEngine.Random.Range(1f, 2f);
			else
				speed = UnityEngine.Random.Range(2f, 4f);
			break;
		case CircleType.Large:
			width = 450f;
			height = 630f;
			if(!isTarget) 
				speed = UnityEngine.Random.Range(1f, 2f);
			else
				speed = UnityEngine.Random.Range(2f, 4f);
			break;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// startOffset, from -0.5 to 0.5, also scales the rate and may reverse it. With speed 3,
		// direction 1 and offset 0.4, the angle advances 1.2 radians a second, one lap in about
		// 5.2 seconds.
		timeCount = timeCount + Time.deltaTime * speed * direction * startOffset;
		
		float x = Mathf.Cos(timeCount) * width;
		float y = Mathf.Sin(timeCount) * height;
		float z = 0f;
		transform.localPosition = new Vector3(x,y,z);
	}
}
