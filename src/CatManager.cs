/*
 * Holds an inspector-assigned list of cat objects; its Start and Update are empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class CatManager : MonoBehaviour {

    public List<GameObject> cats;

	private void Start () {
	}

    private void Update()
    {
    }
}
