/*
 * Holds the player's progress in static fields and copies it to and from PlayerPrefs under keys
 * from CatConstants. LoadPlayerInfo fills the fields and SavePlayerInfo writes them back. The
 * heart date and some setters go straight to PlayerPrefs instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class PlayerInfo
{
	public static int highStage = 0;
	public static int heartCount = 0;
	public static int playCount = 0;
	public static int shareStatus = 0;
	public static List<int> collectionList = new List<int>();
	public static int soundFx = 1;
	public static string collectHeartDate = string.Empty;

	public static void SavePlayerInfo() {
		PlayerPrefs.SetInt(CatConstants.PLAYER_HIGH_STAGE_KEY, highStage);
		PlayerPrefs.SetInt(CatConstants.PLAYER_HEART_KEY, heartCount);
		PlayerPrefs.SetInt(CatConstants.PLAYER_PLAY_COUNT_KEY, playCount);
		PlayerPrefs.SetInt(CatConstants.PLAYER_SHARE_STATUS, shareStatus);
		PlayerPrefs.SetInt(CatConstants.PLAYER_SOUND_TOGGLE, soundFx);

		// The list is stored as comma-joined text, so 3, 7, 12 becomes "3,7,12". An empty list
		// writes nothing and leaves any text stored earlier in place.
		if(collectionList.Count != 0) {
			var collectionString = String.Join(",", collectionList.Select(m => m.ToString()).ToArray());
			Debug.Log("Collection List: " + collectionString);
			PlayerPrefs.SetString(CatConstants.PLAYER_COLLECTION_KEY, collectionString);
		}
	}

	public static void LoadPlayerInfo() {
		highStage = PlayerPrefs.GetInt(CatConstants.PLAYER_HIGH_STAGE_KEY);
		// A new player starts with 3 hearts and sound on; the other values default to 0.
		heartCount = PlayerPrefs.GetInt(CatConstants.PLAYER_HEART_KEY, 3);
		playCount = PlayerPrefs.GetInt(CatConstants.PLAYER_PLAY_COUNT_KEY);
		shareStatus = PlayerPrefs.GetInt(CatConstants.PLAYER_SHARE_STATUS);
		soundFx = PlayerPrefs.GetInt(CatConstants.PLAYER_SOUND_TOGGLE, 1);
		collectHeartDate = PlayerPrefs.GetString(CatConstants.PLAYER_COLLECT_HEART_DATE);

		var collectString = PlayerPrefs.GetString(CatConstants.PLAYER_COLLECTION_KEY);

		if (!String.IsNullOrEmpty(collectString))
		{
			// Each piece must be an integer, since int.Parse throws otherwise. With no stored
			// text, the list keeps its current contents.
			collectionList = collectString.Split(',').Select(int.Parse).ToList();
		}
		else
		{
		}
	}

	public static int GetShareStatus() {
		return PlayerPrefs.GetInt(CatConstants.PLAYER_SHARE_STATUS);
	}

	/// <summary>
	/// Writes only to PlayerPrefs, because the parameter hides the static field. The field keeps
	/// its value until LoadHeartCount reads the stored one back.
	/// </summary>
	public static void UpdateHeartCount(int heartCount) {
		PlayerPrefs.SetInt(CatConstants.PLAYER_HEART_KEY, heartCount);
	}

	public static int LoadHeartCount() {
		return heartCount = PlayerPrefs.GetInt(CatConstants.PLAYER_HEART_KEY);
	}

	public static void UpdateCollectHeartDate() {
		// Stored in the invariant culture's format, which GetPreviousCollectionDate parses with,
		// so a change of the device's locale does not break it.
		PlayerPrefs.SetString(CatConstants.PLAYER_COLLECT_HEART_DATE, Convert.ToString(DateTime.Now, System.Globalization.CultureInfo.InvariantCulture));
	}

	public static DateTime GetPreviousCollectionDate() {
		var heartDateString = PlayerPrefs.GetString(CatConstants.PLAYER_COLLECT_HEART_DATE);

		if(heartDateString == string.Empty) {
			// With no stored date this returns DateTime.MinValue, which is earlier than any real
			// collection time.
			return default(DateTime);
		}

		return Convert.ToDateTime(heartDateString, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void UpdateSoundEffect(bool isOn) {
		if(isOn) {
			PlayerPrefs.SetInt(CatConstants.PLAYER_SOUND_TOGGLE, 1);	
			soundFx = 1;
		}else {
			PlayerPrefs.SetInt(CatConstants.PLAYER_SOUND_TOGGLE, 0);	
			soundFx = 0;
		}

		// Saves every field, not only the sound flag.
		SavePlayerInfo ();
	}
}
