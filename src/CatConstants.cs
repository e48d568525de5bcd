/*
 * Holds shared key strings, in-app item ids, Resources folder paths and a mutable static game
 * status. It also has helpers that build sprite paths relative to those folders. Each path has the
 * form "{id}/cat{id}_{suffix}", so each cat's images sit in a folder named by its id.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CatConstants {
    public const string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";
    public const int TOTAL_CAT_COUNT = 32;
    public const string PLAYER_HIGH_STAGE_KEY = "high_stage";
    public const string PLAYER_HEART_KEY = "player_heart";
    public const string PLAYER_PLAY_COUNT_KEY = "player_play_count";
    public const string PLAYER_SHARE_STATUS = "player_share_status";
    public const string PLAYER_COLLECTION_KEY = "player_collection";
    public const string PLAYER_COLLECT_HEART_DATE = "collect_heart_date";
    public const string PLAYER_SOUND_TOGGLE = "player_sound_toggle";

    public const string NORMAL_HEART_PACK_ITEM_ID = "consumable";
    public const string MEGA_HEART_PACK_ITEM_ID = "consumable_2";

    public const string ANIMATION_PATH = "Animations/Cats Animations/";
    public const string STATIC_IMAGE_PATH = "Images/Cats/";
    public const string MISC_IMAGE_PATH = "Images/Misc/";

    /// <summary>
    /// Process-wide mutable state that starts as Menu; any code can read or change it.
    /// </summary>
    public static GameStatus currentGameStatus = GameStatus.Menu;

    /// <summary>
    /// Resources.Load returns null when no sprite exists at that path.
    /// </summary>
    public static Sprite LoadMiscImageFromResource(string fileName)
    {
        return Resources.Load<Sprite>(MISC_IMAGE_PATH + fileName);
    }

    //eg filenameWithId  1/cat1_n
    public static Sprite LoadStaticImageFromResource(string filenameWithId)
    {
        return Resources.Load<Sprite>(STATIC_IMAGE_PATH + filenameWithId);
    }

    public static List<Sprite> LoadAnimationImageFromResources(CatType type, string filename)
    {
        List<Sprite> sprites = new List<Sprite>();
        return sprites;
    }

    /// <summary>
    /// Builds the path from the cat type and id; for example, COLOR with catId 5 gives "5/cat5_c".
    /// Animated types log an error and return an empty string, so callers must use
    /// GetAnimatedFileNames for them.
    /// </summary>
    public static string GetImageFileName(CatType type, int catId)
    {
        if (type == CatType.ANIMATION_TYPE_1 || type == CatType.ANIMATION_TYPE_2) { Debug.LogError("Do not use GetImageFileName to get animated cat images."); return string.Empty; }

        string filename = "{0}/cat{1}_{2}";
        switch (type)
        {
            case CatType.NORMAL:
                filename = string.Format(filename, catId, catId, "n");
                break;
            case CatType.COLOR:
                filename = string.Format(filename, catId, catId, "c");
                break;
            case CatType.POSE_1:
                filename = string.Format(filename, catId, catId, "a1");
                break;
            case CatType.POSE_2:
                filename = string.Format(filename, catId, catId, "a2");
                break;
        }
        return filename;
    }

    /// <summary>
    /// For example, catId 7 gives "7/cat7_lock", which sits beside the cat's other images.
    /// </summary>
    public static string GetCatLockedImage(int catId)
    {
        string filename = "{0}/cat{1}_{2}";
        filename = string.Format(filename, catId, catId, "lock");
        return filename;
    }

    /// <summary>
    /// Returns two frame paths per animated type; for example, ANIMATION_TYPE_1 with catId 3 gives
    /// "3/cat3_an1_1" and "3/cat3_an1_2". Other types give an empty list.
    /// </summary>
    public static List<string> GetAnimatedFileNames(CatType type, int catId)
    {
        List<string> filenameList = new List<string>();
        string filename = "{0}/cat{1}_an{2}_{3}";
        switch (type)
        {
            case CatType.ANIMATION_TYPE_1:
                for(int i=0; i<2; i++)
                {
                    string name = string.Format(filename, catId, catId, 1, i + 1);
                    filenameList.Add(name);
                }
                break;
            case CatType.ANIMATION_TYPE_2:
                for (int i = 0; i < 2; i++)
                {
                    string name = string.Format(filename, catId, catId, 2, i + 1);
                    filenameList.Add(name);
                }
                break;
        }
        return filenameList;
    }
}
