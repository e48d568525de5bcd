/*
 * Instantiates a new DialogCanvas prefab on each call and passes the dialog type to its UIDialog
 * through IDialogHandler.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {
	public static void ShowDialog(DialogType type)
    {
        GameObject prefabObject = Instantiate(Resources.Load("Prefabs/DialogCanvas", typeof(GameObject))) as GameObject;
        prefabObject.name = "DialogCanvas";

        IDialogHandler handler = prefabObject.GetComponent<UIDialog>();
        handler.OnDialogShow(type);
    }
}
