/*
 * Fills the collection view with one clone of collectionTemplate for each cat id from 0 to
 * TOTAL_CAT_COUNT − 1, placed under the template's parent. A collected id shows its NORMAL image
 * and can open its portrait; any other id shows the locked image and cannot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICollection : MonoBehaviour
{
    public GameObject collectionTemplate;

    void Start()
    {
        for (int x = 0; x < CatConstants.TOTAL_CAT_COUNT; x += 1)
        {
            GameObject go = Instantiate(collectionTemplate);
            go.transform.parent = collectionTemplate.transform.parent;
            // The clone's name is its id as text; UICollectionCat parses it back to pick the
            // portrait.
            go.name = x + "";
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            
            if (PlayerInfo.collectionList.Contains(x)) {
                go.GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetImageFileName(CatType.NORMAL, x));
                go.GetComponent<UICollectionCat>().SetCanShowPortrait(true);
            } else {
                go.GetComponent<Image>().sprite = CatConstants.LoadStaticImageFromResource(CatConstants.GetCatLockedImage(x));
                go.GetComponent<UICollectionCat>().SetCanShowPortrait(false);
            }
        }
    }

    void Update()
    {
        
    }
}
