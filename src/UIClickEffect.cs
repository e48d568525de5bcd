/*
 * On every left mouse press, spawns a click particle effect on the canvas named ClickEffectCanvas
 * under the pointer and plays it.
 */
using UnityEngine;
using DG.Tweening;

public class UIClickEffect : MonoBehaviour
{
    private Canvas myCanvas;

    void Start ()
    {
        myCanvas = GameObject.Find("ClickEffectCanvas").GetComponent<Canvas>();
    }

    void Update () 
    {
        if (Input.GetMouseButtonDown(0)) {
            GameObject go = Instantiate(Resources.Load("Prefabs/ClickEffectv2") as GameObject);
            Vector3 worldPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            go.name = "ClickParticleEffect";
            go.transform.SetParent(myCanvas.transform);
            go.transform.localScale = Vector3.one;

            Vector2 anchoredPos; //NOTE: position in canvas space
            // Converts the screen point to a canvas-local point with the canvas's camera, then
            // back to world space, so the effect sits under the pointer on a camera-rendered
            // canvas.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out anchoredPos);
            go.transform.position = myCanvas.transform.TransformPoint(anchoredPos);
            go.GetComponent<ParticleSystem>().Play();
        }
    }

    void OnMouseDown()
    {
    }
}
