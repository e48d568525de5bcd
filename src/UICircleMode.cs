/*
 * Builds the circle game mode by cloning one cat prefab per slot on three rings, with ring sizes
 * taken from StageInfo's tables for the current stage. One clone, on a randomly chosen ring, shows
 * StageInfo's target cat type, is named TargetCat and alone receives raycasts. Every other clone
 * shows a single decoy type that differs from the target. All clones use StageInfo.catId, so
 * decoys differ from the target only in type. The panel is activated and the callback runs once
 * all three rings are built.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICircleMode : MonoBehaviour
{
    private bool isTargetAppeared;

    public void InitCircleGameMode(Action OnInitFinished)
    {
        int level = StageInfo.currentStage;
        // Stages past 100 reuse the last key; ceil(level / 4) then runs 1 to 25, e.g. stage 37
        // reads key 10.
        if (level > 100)
        {
            level = 100;
        }
        int index = (int)Math.Ceiling(level / 4.0);
        
        Debug.Log("@@@Index : " + index);
        int smallCircleCatCnt = StageInfo.smallCircleCat[index];
        int midCircleCatCnt = StageInfo.midCircleCat[index];
        int largeCircleCatCnt = StageInfo.largeCircleCat[index];

        CircleType targetCircleType;
        // Both mid and large empty means small only; otherwise a numeric value 0–1 (no large cats)
        // or 0–2 is parsed as the CircleType with that value.
        if (largeCircleCatCnt == 0 && midCircleCatCnt == 0)
        {
            targetCircleType = CircleType.Small;
        }
        else if (largeCircleCatCnt == 0 && midCircleCatCnt != 0)
        {
            targetCircleType = (CircleType)Enum.Parse(typeof(CircleType), UnityEngine.Random.Range(0, 2) + "");
        }
        else
        {
            targetCircleType = (CircleType)Enum.Parse(typeof(CircleType), UnityEngine.Random.Range(0, 3) + "");
        }
        Debug.Log(targetCircleType);

        // Decoy type: drawn from values 0–3 when the target is NORMAL, COLOR, POSE_1 or POSE_2,
        // fixed at value 4 for the two animation targets, and NORMAL for any other target.
        CatType catType;
        switch (StageInfo.targetCatType)
        {
            case CatType.NORMAL:
            case CatType.COLOR:
            case CatType.POSE_1:
            case CatType.POSE_2:
                catType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(0, 4) + "");
                break;
            case CatType.ANIMATION_TYPE_1:
            case CatType.ANIMATION_TYPE_2:
                catType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(4, 5) + "");
                break;
            default:
                catType = CatType.NORMAL;
                break;
        }
        int targetSequence = 1;
        switch (targetCircleType)
        {
            case CircleType.Small:
                // Int Range excludes the upper bound, so 10 small cats give Range(1, 3), i.e. 1 or
                // 2, placing the target at index 9 or 8 of that ring; 30 mid cats give 1–9, index
                // 21–29.
                targetSequence = UnityEngine.Random.Range(1, smallCircleCatCnt / 3);
                break;
            case CircleType.Mid:
                targetSequence = UnityEngine.Random.Range(1, midCircleCatCnt / 3);
                break;
            case CircleType.Large:
                targetSequence = UnityEngine.Random.Range(1, largeCircleCatCnt / 3);
                break;
        }

        // Repeats until the decoy type differs from the target: the plain group redraws from
        // values 0–3, and the animation group switches to the other animation type.
        while (catType == StageInfo.targetCatType) {
            switch (StageInfo.targetCatType)
            {
                case CatType.NORMAL:
                case CatType.COLOR:
                case CatType.POSE_1:
                case CatType.POSE_2:
                    catType = (CatType)Enum.Parse(typeof(CatType), UnityEngine.Random.Range(0, 4) + "");
                    break;
                case CatType.ANIMATION_TYPE_1:
                case CatType.ANIMATION_TYPE_2:
                    if (catType == CatType.ANIMATION_TYPE_1)
                    {
                        catType = CatType.ANIMATION_TYPE_2;
                    }
                    else
                    {
                        catType = CatType.ANIMATION_TYPE_1;
                    }
                    break;
            }
        }

        for (int x = 0; x < smallCircleCatCnt; x++) {
            GameObject go = Instantiate(Resources.Load("Prefabs/IngameCat") as GameObject);
            go.transform.SetParent(gameObject.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Every clone starts as a trigger with raycasts off, so only the target enabled below
            // receives clicks.
            go.AddComponent(typeof(RotatableCat));
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            go.GetComponent<Image>().raycastTarget = false;

            if (targetCircleType == CircleType.Small && x == (smallCircleCatCnt - targetSequence))
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Small, true, 1);
                // Only this clone gets the target type, click input and the name TargetCat.
                go.GetComponent<CatObject>().InitCat(StageInfo.targetCatType, StageInfo.catId);
                go.GetComponent<Image>().raycastTarget = true;
                go.name = "TargetCat";
            }
            else
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Small, false, 1);
                go.GetComponent<CatObject>().InitCat(catType, StageInfo.catId);
            }
        }

        // Same build as the small ring, for the mid ring; the large ring below repeats it again.
        for (int x = 0; x < midCircleCatCnt; x++)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/IngameCat") as GameObject);
            go.transform.SetParent(gameObject.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.AddComponent(typeof(RotatableCat));
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            go.GetComponent<Image>().raycastTarget = false;

            if (targetCircleType == CircleType.Mid && x == (midCircleCatCnt - targetSequence))
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Mid, true, 1);
                go.GetComponent<CatObject>().InitCat(StageInfo.targetCatType, StageInfo.catId);
                go.GetComponent<Image>().raycastTarget = true;
                go.name = "TargetCat";
            }
            else
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Mid, false, 1);
                go.GetComponent<CatObject>().InitCat(catType, StageInfo.catId);
            }
        }

        for (int x = 0; x < largeCircleCatCnt; x++)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/IngameCat") as GameObject);
            go.transform.SetParent(gameObject.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.AddComponent(typeof(RotatableCat));
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            go.GetComponent<Image>().raycastTarget = false;

            if (targetCircleType == CircleType.Large && x == (largeCircleCatCnt - targetSequence))
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Large, true, 1);
                go.GetComponent<CatObject>().InitCat(StageInfo.targetCatType, StageInfo.catId);
                go.GetComponent<Image>().raycastTarget = true;
                go.name = "TargetCat";
            }
            else
            {
                go.GetComponent<RotatableCat>().InitRotatableCat(CircleType.Large, false, 1);
                go.GetComponent<CatObject>().InitCat(catType, StageInfo.catId);
            }
        }

        gameObject.SetActive(true);
        // Runs only after every ring is built and the panel is active.
        OnInitFinished();
    }

    void Start()
    {}

	void Update ()
    {}
}
