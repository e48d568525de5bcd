/*
 * Each frame moves this object to the mouse position projected onto the canvas rectangle through
 * the canvas's world camera, raised by yOffset with z forced to 0.
 */
using UnityEngine;

public class MouseController : MonoBehaviour {

    public GameObject mCanvas;
    public float yOffset;

	private void Start () {
	}

    void Update()
    {
        Vector3 p;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(mCanvas.transform as RectTransform,
            Input.mousePosition, mCanvas.GetComponent<Canvas>().worldCamera, out p);
        transform.position = new Vector3(p.x, p.y + yOffset, 0);
    }
}
