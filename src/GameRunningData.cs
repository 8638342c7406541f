/*
 * Reads and writes the player's saved state through PlayerPrefs, storing every value as a string:
 * objects as LitJson JSON, numbers as decimal text. A missing key yields the caller's default, and
 * CurrLevel is an int view over the same numeric store.
 */
using LitJson;
using UnityEngine;

public enum Pref_Key
{
	SlotsResult,
	TenSlotCount,
	OneSlotCount,
	FreeSlot_One_New,
	BigWheelTimes,
	CurrLevel,
	Gold,
	Gem,
	UserId,
	DailyTask,
}

/// <summary>
/// The player's saved state, kept in PlayerPrefs: objects as JSON, numbers as text.
/// </summary>
public class GameRunningData
{
	public static readonly GameRunningData Instance = new GameRunningData ();
	public float soundVolume = 1;

	public int CurrLevel
	{
		get { return LoadData (Pref_Key.CurrLevel.ToString (), 0); }
		set { SaveData (Pref_Key.CurrLevel.ToString (), value); }
	}

	public string UserId
	{
		get { return PlayerPrefs.GetString (Pref_Key.UserId.ToString (), null); }
		set { PlayerPrefs.SetString (Pref_Key.UserId.ToString (), value); }
	}

	public static T Load<T> (string key, T defaultValue)
	{
		string json = PlayerPrefs.GetString (key, null);
		return json == null ? defaultValue : JsonMapper.ToObject<T> (json);
	}

	public static void Save (string key, object value)
	{
		PlayerPrefs.SetString (key, JsonMapper.ToJson (value));
	}

	public static int LoadData (string key, int defaultValue)
	{
		// The value is read as a long and then cast to int, so a stored number beyond the int
		// range wraps around.
		return (int)LoadData (key, (long)defaultValue);
	}

	public static long LoadData (string key, long defaultValue)
	{
		string text = PlayerPrefs.GetString (key, null);
		// Stored text that is not a whole number makes long.Parse throw.
		return text == null ? defaultValue : long.Parse (text);
	}

	public static void SaveData (string key, long value)
	{
		PlayerPrefs.SetString (key, value.ToString ());
	}
}
