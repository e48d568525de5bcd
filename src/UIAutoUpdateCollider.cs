/*
 * Every frame sizes the BoxCollider2D to the Image's rect and shifts it right by half that width.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAutoUpdateCollider : MonoBehaviour
{
    void Start()
    {}

    void Update()
    {
        Vector2 size = gameObject.GetComponent<Image>().rectTransform.sizeDelta;
        gameObject.GetComponent<BoxCollider2D>().size = size;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2((size.x / 2), 0);
    }
}
