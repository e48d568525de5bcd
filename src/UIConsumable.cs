/*
 * Shows the player's heart count in the child Text, rewriting it each frame only when the shown
 * number differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConsumable : MonoBehaviour
{
    void Start()
    {
        GetComponentInChildren<Text>().text = PlayerInfo.heartCount + "";
    }

    void Update()
    {
        if (GetComponentInChildren<Text>().text != PlayerInfo.heartCount + "") {
            GetComponentInChildren<Text>().text = PlayerInfo.heartCount + "";
        }
    }
}
