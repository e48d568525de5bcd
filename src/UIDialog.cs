/*
 * Shows a dialog whose status image is statusTypes at DialogType's numeric value, so the array
 * order must follow that enum; dismissing destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour, IDialogHandler
{
    public Image statusImage;

    public Sprite[] statusTypes;

    void Start ()
    {}

    void Update ()
    {}

    public void DismissDialog() {
        Destroy(gameObject);
    }

    public void OnDialogShow(DialogType type)
    {
        statusImage.overrideSprite = statusTypes[(int)type];
        gameObject.SetActive(true);
    }
}
