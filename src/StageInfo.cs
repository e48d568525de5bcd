/*
 * Holds the stage being played as static fields and picks each new stage's cat, game type and
 * target cat type at random. The per-stage tables are keyed 1 to 25, one key per four stages, so
 * stages 1–4 read key 1 and stage 100 and beyond read key 25. InitStage starts a run at stage 1
 * and LevelUp advances by one and saves the player's best stage. ResetStage returns the stage, cat
 * id, cat count and target type to their start values but leaves gameType as it was. Other scripts
 * read currentStage, catId, targetCatType and the tables directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StageInfo
{
    // Cat Info
    public static int currentStage;
    public static int catId;
    public static int totalCatCount;
    public static CatType targetCatType;
    public static GameType gameType;

    // game rule
    public static Dictionary<int, int> staticTotalCat = new Dictionary<int, int>()
    {
        {1, 4}, {2, 6}, {3, 9}, {4, 12}, {5, 16}, {6, 20}, {7, 24}, {8, 25}, {9, 30}, {10, 35},
        {11, 36}, {12, 42}, {13, 48}, {14, 49}, {15, 56}, {16, 63}, {17, 70}, {18, 64}, {19, 72}, {20, 80},
        {21, 88}, {22, 81}, {23, 90}, {24, 99}, {25, 108}
    };
    public static Dictionary<int, int> staticGridSize = new Dictionary<int, int>()
    {
        {1, 500}, {2, 500}, {3, 350}, {4, 350}, {5, 250}, {6, 250}, {7, 250}, {8, 200}, {9, 200}, {10, 200},
        {11, 180}, {12, 180}, {13, 180}, {14, 150}, {15, 150}, {16, 150}, {17, 150}, {18, 130}, {19, 130}, {20, 130},
        {21, 130}, {22, 120}, {23, 120}, {24, 120}, {25, 120}
    };
    /// <summary>
    /// Columns per key; staticColumn times staticRow equals staticTotalCat for every key, e.g. key
    /// 7 gives 4 × 6 = 24.
    /// </summary>
    public static Dictionary<int, int> staticColumn = new Dictionary<int, int>()
    {
        {1, 2}, {2, 2}, {3, 3}, {4, 3}, {5, 4}, {6, 4}, {7, 4}, {8, 5}, {9, 5}, {10, 5},
        {11, 6}, {12, 6}, {13, 6}, {14, 7}, {15, 7}, {16, 7}, {17, 7}, {18, 8}, {19, 8}, {20, 8},
        {21, 8}, {22, 9}, {23, 9}, {24, 9}, {25, 9}
    };
    public static Dictionary<int, int> staticRow = new Dictionary<int, int>()
    {
        {1, 2}, {2, 3}, {3, 3}, {4, 4}, {5, 4}, {6, 5}, {7, 6}, {8, 5}, {9, 6}, {10, 7},
        {11, 6}, {12, 7}, {13, 8}, {14, 7}, {15, 8}, {16, 9}, {17, 10}, {18, 8}, {19, 9}, {20, 10},
        {21, 11}, {22, 9}, {23, 10}, {24, 11}, {25, 12}
    };

    /// <summary>
    /// Cats per ring for the circle mode, read by key in UICircleMode; the mid ring is empty up to
    /// key 3 and the large ring up to key 9, which limits which ring can hold the target.
    /// </summary>
    public static Dictionary<int, int> smallCircleCat = new Dictionary<int, int>()
    {
        {1, 4}, {2, 8}, {3, 10}, {4, 10}, {5, 10}, {6, 10}, {7, 10}, {8, 10}, {9, 10}, {10, 10},
        {11, 10}, {12, 10}, {13, 10}, {14, 10}, {15, 10}, {16, 10}, {17, 10}, {18, 10}, {19, 10}, {20, 15},
        {21, 10}, {22, 10}, {23, 20}, {24, 25}, {25, 25}
    };
    public static Dictionary<int, int> midCircleCat = new Dictionary<int, int>()
    {
        {1, 0}, {2, 0}, {3, 0}, {4, 5}, {5, 10}, {6, 15}, {7, 20}, {8, 25}, {9, 30}, {10, 30},
        {11, 30}, {12, 30}, {13, 30}, {14, 30}, {15, 30}, {16, 30}, {17, 30}, {18, 30}, {19, 30}, {20, 30},
        {21, 35}, {22, 35}, {23, 40}, {24, 40}, {25, 45}
    };
    public static Dictionary<int, int> largeCircleCat = new Dictionary<int, int>()
    {
        {1, 0}, {2, 0}, {3, 0}, {4, 0}, {5, 0}, {6, 0}, {7, 0}, {8, 0}, {9, 0}, {10, 5},
        {11, 10}, {12, 15}, {13, 20}, {14, 25}, {15, 30}, {16, 35}, {17, 40}, {18, 45}, {19, 50}, {20, 50},
        {21, 50}, {22, 55}, {23, 60}, {24, 60}, {25, 65}
    };
    /// <summary>
    /// Same values as staticTotalCat for every key.
    /// </summary>
    public static Dictionary<int, int> gravityTotalCat = new Dictionary<int, int>()
    {
        {1, 4}, {2, 6}, {3, 9}, {4, 12}, {5, 16}, {6, 20}, {7, 24}, {8, 25}, {9, 30}, {10, 35},
        {11, 36}, {12, 42}, {13, 48}, {14, 49}, {15, 56}, {16, 63}, {17, 70}, {18, 64}, {19, 72}, {20, 80},
        {21, 88}, {22, 81}, {23, 90}, {24, 99}, {25, 108}
    };
    /// <summary>
    /// Same values as staticGridSize for every key.
    /// </summary>
    public static Dictionary<int, int> gravityCatSize = new Dictionary<int, int>()
    {
        {1, 500}, {2, 500}, {3, 350}, {4, 350}, {5, 250}, {6, 250}, {7, 250}, {8, 200}, {9, 200}, {10, 200},
        {11, 180}, {12, 180}, {13, 180}, {14, 150}, {15, 150}, {16, 150}, {17, 150}, {18, 130}, {19, 130}, {20, 130},
        {21, 130}, {22, 120}, {23, 120}, {24, 120}, {25, 120}
    };
    public static Dictionary<int, int> spotlightSize = new Dictionary<int, int>()
    {
        {1, 700}, {2, 700}, {3, 700}, {4, 700}, {5, 700}, {6, 700}, {7, 700}, {8, 700}, {9, 700}, {10, 700},
        {11, 700}, {12, 700}, {13, 700}, {14, 700}, {15, 700}, {16, 700}, {17, 700}, {18, 700}, {19, 700}, {20, 700},
        {21, 700}, {22, 700}, {23, 700}, {24, 700}, {25, 700}
    };


    public static void InitStage()
    {
        // The stage is set to 1 before the draws below, so GetCatId uses its lowest range and the
        // cat count comes from key 1.
        currentStage = 1;
        catId = GetCatId();
        gameType = RandGameType();
        targetCatType = RandCatType();
        if (currentStage <= 100) {
            // Key is ceil(stage / 4): stage 5 gives ceil(1.25) = 2, so 6 cats; stage 100 gives key
            // 25.
            totalCatCount = staticTotalCat[(int)System.Math.Ceiling(currentStage / 4.0)];
        } else {
            totalCatCount = staticTotalCat[25];
        }

        // Counts a started run; unlike LevelUp, InitStage does not call SavePlayerInfo.
        PlayerInfo.playCount += 1;

        // The first cat of a run joins the collection, and the check keeps ids from being added
        // twice.
        if(!PlayerInfo.collectionList.Contains(catId)) {
            PlayerInfo.collectionList.Add(catId);
        }
    }

    public static void LevelUp() {
        currentStage += 1;

        catId = GetCatId();

        gameType = RandGameType();

        targetCatType = RandCatType();

        if (currentStage <= 100) {
            totalCatCount = staticTotalCat[(int)System.Math.Ceiling(currentStage / 4.0)];
        } else {
            totalCatCount = staticTotalCat[25];
        }

        if(!PlayerInfo.collectionList.Contains(catId)) {
            PlayerInfo.collectionList.Add(catId);
        }

        // Keeps the best stage reached, then saves PlayerInfo on every level-up.
        PlayerInfo.highStage = System.Math.Max(PlayerInfo.highStage, currentStage);
        PlayerInfo.SavePlayerInfo();
    }

    public static void ResetStage() {
        currentStage = 1;
        catId = -1;
        totalCatCount = 0;
        targetCatType = CatType.NORMAL;
    }

    // ============================ 
    // private functions
    // ============================ 

    static int GetCatId() {
        // Int Random.Range excludes the upper bound, so stages 1–15 draw ids 0–15, stages 16–98
        // draw 0–29, stage 99 always gets id 31, and later stages draw 0 to TOTAL_CAT_COUNT − 1.
        int catId = -1;
        if(currentStage <= 15) {
            catId = UnityEngine.Random.Range(0, 16);
        } else if (currentStage <= 98) {
            catId = UnityEngine.Random.Range(0, 30);
        } else if (currentStage == 99) {
            catId = 31;
        } else {
            catId = UnityEngine.Random.Range(0, CatConstants.TOTAL_CAT_COUNT);
        }
        return catId;
    }

    static int CalTotalCat() {
        // For the two grid game types the count comes from the stage number, e.g. stage 3 gives 4
        // × 4 = 16 and stage 20 gives 16 × 21 = 336; every other game type keeps 1.
        int totalCat = 1;

        switch (StageInfo.gameType)
        {
            case GameType.StaticGrid:
            case GameType.MotionGrid:
                if (currentStage <= 15) {
                    totalCat = (currentStage + 1) * (currentStage + 1);
                } else {
                    totalCat = 16 * (currentStage + 1);
                }
                break;
            case GameType.Gravity:
                break;
            case GameType.CirclePath:
                break;
            case GameType.Spotlight:
                break;
            default:
                break;
        }

        return totalCat;
    }

    static GameType RandGameType() {
        GameType gameType = GameType.StaticGrid;
        int gameTypeCnt = System.Enum.GetNames(typeof(GameType)).Length;
        int randomGameType = UnityEngine.Random.Range(0, gameTypeCnt);
        // Enum.Parse on a numeric string yields the member with that underlying value, so every
        // member can be drawn only when the values run 0 to count − 1.
        gameType = (GameType)System.Enum.Parse(typeof(GameType), randomGameType + "");
        return gameType;
    }

    static CatType RandCatType() {
        CatType catType = CatType.NORMAL;
        int catTypeCnt = System.Enum.GetNames(typeof(CatType)).Length;
        int randomCatType = UnityEngine.Random.Range(0, catTypeCnt);
        // Same draw as RandGameType, over CatType.
        catType = (CatType)System.Enum.Parse(typeof(CatType), randomCatType + "");
        return catType;
    }
}
