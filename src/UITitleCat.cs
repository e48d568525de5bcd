/*
 * Moves a title-screen cat. Start pushes it with a random constant force. Any collision stops that
 * force and destroys the other object if it is named "Powder". While the credit panel is hidden, a
 * click acts according to this object's name: two names play a sound, and the other two toggle the
 * SFX or the credits on the root canvas.
 */
using UnityEngine;

public class UITitleCat : MonoBehaviour {

	public AudioClip clip;

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes the upper bound, so each axis gets a value
		// from -200 to 199.
		GetComponent<ConstantForce2D>().force = new Vector2(Random.Range(-200, 200), Random.Range(-200, 200));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D collision){
		GetComponent<ConstantForce2D>().force = Vector2.zero;
		if(collision.gameObject.name != "Powder"){
		}
		else{
			DestroyObject(collision.gameObject);
		}
	}
	void OnMouseDown(){
		if (GameObject.Find("CreditCanvas").GetComponent<UICredit>().CreditIsShow() == false) {
			if (gameObject.name == "FakeCat") {
				GameObject.Find("SFXManager").GetComponent<SFXManager>().PlaySFX(SFXType.Negative);
			} else if (gameObject.name == "CatContent") {
				GameObject
					.Find("SFXManager")
					.GetComponent<SFXManager>()
						.PlaySFX(SFXType.Select);
			} else if (gameObject.name == "SoundCat") {
				GameObject.Find("RootCanvas").GetComponent<UIRootCanvas>().ToggleSfx();
			} else if (gameObject.name == "CreditCat") {
				GameObject.Find("RootCanvas").GetComponent<UIRootCanvas>().ToggleCredit();
			}
		}
	}
}
