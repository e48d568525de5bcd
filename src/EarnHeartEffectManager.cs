/*
 * Plays a one-shot heart burst on the EarnHeartCanvas prefab. A call is ignored while a canvas
 * already exists, so overlapping calls do not stack. The coroutine spawns heartCount copies of the
 * template at 0.1 s intervals. After 0.5 s it tells each copy to dismiss, destroys the copies 0.2
 * s later and then destroys the canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EarnHeartEffectManager : MonoBehaviour {

    public static EarnHeartEffectManager instance;

    private int heartCount;
    public GameObject heartTemplate;
    
    public static void ShowEarnHeartEffect(int earningHeart)
    {
        if(GameObject.Find("EarnHeartCanvas") == null)
        {
            GameObject prefabObject = Instantiate(Resources.Load("Prefabs/EarnHeartCanvas", typeof(GameObject))) as GameObject;
            prefabObject.name = "EarnHeartCanvas";

            instance = prefabObject.GetComponent<EarnHeartEffectManager>();
            // The count must be set before StartShowingHeart, because the coroutine reads it to
            // decide how many hearts to spawn.
            instance.heartCount = earningHeart;

            instance.StartShowingHeart();
        }
    }

    public static void DismissEarnHeartEffect()
    {
        if (GameObject.Find("EarnHeartCanvas") != null) {
            // Destroying the canvas also stops the coroutine running on it, so no further hearts
            // appear.
            Destroy(GameObject.Find("EarnHeartCanvas"));
        }
    }

	private void Start () {
	}

    private void Update()
    {
    }

    public void StartShowingHeart()
    {
        StartCoroutine(ShowingHeart());
    }

    private IEnumerator ShowingHeart()
    {
        List<GameObject> heartArr = new List<GameObject>();
        for(int i=0; i<heartCount; i++)
        {
            yield return new WaitForSeconds(0.1f);
            GameObject heartObj = Instantiate(heartTemplate);
            heartObj.SetActive(true);
            heartObj.transform.SetParent(gameObject.transform);
            heartObj.transform.localScale = Vector3.one;
            // Offsets use integer Screen.width / 4 on both axes; with width 1080 each axis gets a
            // random integer from -270 up to 269, since integer Random.Range excludes its maximum.
            heartObj.transform.localPosition = new Vector3(Random.Range(Screen.width / 4 * -1, Screen.width / 4), Random.Range(Screen.width / 4 * -1, Screen.width / 4), 0);


            heartArr.Add(heartObj);
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < heartArr.Count; i++)
        {
            heartArr[i].GetComponent<UIAnimHeart>().StartToDismiss();
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < heartArr.Count; i++)
        {
            Destroy(heartArr[i]);
        }

        Destroy(gameObject);
    }
}
