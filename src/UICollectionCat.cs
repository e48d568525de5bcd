/*
 * Handles a click on one collection entry: when the entry is unlocked, it plays the common sound
 * if an SFXManager was found and opens the portrait panel for that cat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class UICollectionCat : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private UIRootCanvas rootCanvas;
    
    [SerializeField]
    private UIPortrait portraitPanel;

    private SFXManager sfx;

    private bool canShowPortrait;

    void Start()
    {
        if (GameObject.Find("SFXManager") != null)
        {
            sfx = GameObject.Find("SFXManager").GetComponent<SFXManager>();
        }
    }

    void Update()
    {}

    public void SetCanShowPortrait(bool target) {
        canShowPortrait = target;
    }
    
    public void OnPointerClick(PointerEventData eventData) {
        if (canShowPortrait) {
            if (sfx != null) {
                sfx.PlaySFX(SFXType.Common);
            }
            // The id comes from the object's name, which UICollection sets to the cat id; a
            // non-numeric name makes int.Parse throw.
            portraitPanel.ShowPortrait(int.Parse(gameObject.name));
        }
    }
}
