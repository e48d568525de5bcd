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
		PlayerPrefs.SetInt("high_stage", highStage);
		PlayerPrefs.SetInt("player_heart", heartCount);
		PlayerPrefs.SetInt("player_play_count", playCount);
		PlayerPrefs.SetInt("player_share_status", shareStatus);
		PlayerPrefs.SetInt("player_sound_toggle", soundFx);

		// An empty list is never written, so the collection stored earlier stays in place.
		if(collectionList.Count != 0) {
			var collectionString = String.Join(",", collectionList.Select(m => m.ToString()).ToArray());
			Debug.Log("Collection List: " + collectionString);
			PlayerPrefs.SetString("player_collection", collectionString);
		}
	}

	public static void LoadPlayerInfo() {
		highStage = PlayerPrefs.GetInt("high_stage");
		// A new player starts with 3 hearts and sound on; the other values default to 0.
		heartCount = PlayerPrefs.GetInt("player_heart", 3);
		playCount = PlayerPrefs.GetInt("player_play_count");
		shareStatus = PlayerPrefs.GetInt("player_share_status");
		soundFx = PlayerPrefs.GetInt("player_sound_toggle", 1);
		collectHeartDate = PlayerPrefs.GetString("collect_heart_date");

		var collectString = PlayerPrefs.GetString("player_collection");

		if (!String.IsNullOrEmpty(collectString))
		{
			// Throws FormatException if the stored string holds anything but integers separated by
			// commas.
			collectionList = collectString.Split(',').Select(int.Parse).ToList();
		}
		else
		{
		}
	}

	public static int GetShareStatus() {
		return PlayerPrefs.GetInt("player_share_status");
	}

	/// <summary>
	/// Writes only to PlayerPrefs; the static heartCount is left unchanged until LoadHeartCount
	/// runs.
	/// </summary>
	public static void UpdateHeartCount(int heartCount) {
		PlayerPrefs.SetInt("player_heart", heartCount);
	}

	public static int LoadHeartCount() {
		// No default here, so a missing key gives 0 hearts, not the 3 used in LoadPlayerInfo.
		return heartCount = PlayerPrefs.GetInt("player_heart");
	}

	public static void UpdateCollectHeartDate() {
		// Stored in the invariant culture's format, which GetPreviousCollectionDate parses with,
		// so a change of the device's locale does not break it.
		PlayerPrefs.SetString("collect_heart_date", Convert.ToString(DateTime.Now, System.Globalization.CultureInfo.InvariantCulture));
	}

	public static DateTime GetPreviousCollectionDate() {
		var heartDateString = PlayerPrefs.GetString("collect_heart_date");

		if(heartDateString == string.Empty) {
			// When no date is stored, returns DateTime.MinValue.
			return default(DateTime);
		}

		return Convert.ToDateTime(heartDateString, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void UpdateSoundEffect(bool isOn) {
		if(isOn) {
			PlayerPrefs.SetInt("player_sound_toggle", 1);	
			soundFx = 1;
		}else {
			PlayerPrefs.SetInt("player_sound_toggle", 0);	
			soundFx = 0;
		}

		SavePlayerInfo ();
	}
}
