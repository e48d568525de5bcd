using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Destroys its object destroyTime seconds after Start when isAutoDestroy is set.
/// </summary>
public class ParticleObject : MonoBehaviour {
	public bool isAutoDestroy = true;
	public float destroyTime = 1f;

	// Use this for initialization
	void Start () {
		if(isAutoDestroy)
			StartCoroutine(DestroySelf(destroyTime));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator DestroySelf(float waiting) {
		yield return new WaitForSeconds(waiting);
		Destroy(gameObject);
	}
}
