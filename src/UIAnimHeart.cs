/*
 * After StartToDismiss, each frame moves the RectTransform a fifth of the remaining way toward its
 * anchor origin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIAnimHeart : MonoBehaviour
{
    private bool isDismissing;

    void Start ()
    {}
	
	void Update ()
    {
		if (isDismissing) {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition3D, new Vector3(0,0,0), 0.2f);
        }
	}

    public void StartToDismiss() {
        isDismissing = true;
    }
}
