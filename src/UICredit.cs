/*
 * Shows and hides the credit panel through Animator triggers. ToggleCredit decides by the panel's
 * active state: it triggers Dismiss on an active panel, or activates the panel and triggers Show.
 * Show and Dismiss set the panel's active state together with isShow, the only value CreditIsShow
 * reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICredit : MonoBehaviour
{
    public GameObject creditPanel;
    private Animator animator;
    private bool isShow;

    void Start ()
    {
        animator = GetComponent<Animator>();    
    }
	
	void Update () {}

    public bool CreditIsShow() {
        return isShow;
    }

    public void BeingShow() {
        animator.SetTrigger("Show");
    }

    public void BeingDismiss() {
        animator.SetTrigger("Dismiss");
    }

    public void ToggleCredit() {
        if (creditPanel.activeSelf) {
            BeingDismiss();
        } else {
            creditPanel.SetActive(true);
            BeingShow();
        }
    }

    public void Show() {
        creditPanel.SetActive(true);
        isShow = true;
    }

    public void Dismiss() {
        creditPanel.SetActive(false);
        isShow = false;
    }
}
