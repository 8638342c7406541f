using System;
using System.Linq;

public enum Item_Type
{
	Gold = 1,
	Gem,
	CharacterFragment,
	WeaponFragment,
	Character,
	Weapon,
	Experience,
}

public class Util
{
	public static bool CanBuy (int gold, int gem)
	{
		return Count (Pref_Key.Gold.ToString ()) >= gold && Count (Pref_Key.Gem.ToString ()) >= gem;
	}

	public static void GetGoldAndGem (int dGold, int dGem)
	{
		Add (Pref_Key.Gold.ToString (), dGold);
		Add (Pref_Key.Gem.ToString (), dGem);
	}

	/// <summary>Adds the item to the saved stock: gold and gems as such, other items counted per type and id.</summary>
	public static void GetItem (Item_Type type, int extraData, int num, bool showTip, HudType backHud, bool save)
	{
		if (type == Item_Type.Gold)
		{
			GetGoldAndGem (num, 0);
		} else if (type == Item_Type.Gem)
		{
			GetGoldAndGem (0, num);
		} else
		{
			Add (type + "_" + extraData, num);
		}
	}

	public static bool IsHaveHero (int heroId)
	{
		return Count (Item_Type.Character + "_" + heroId) > 0;
	}

	public static string[] GetStringArrayFromString (string text, char separator)
	{
		return text.Split (new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static int[] GetIntArrayFromString (string text, char separator)
	{
		return GetStringArrayFromString (text, separator).Select (int.Parse).ToArray ();
	}

	private static int Count (string key)
	{
		return GameRunningData.LoadData (key, 0);
	}

	private static void Add (string key, int num)
	{
		GameRunningData.SaveData (key, Count (key) + num);
	}
}

/// <summary>A fragment id is the base id times ten plus which fragment it is.</summary>
public class FragmentUtils
{
	public static int GetFragmentBaseID (int fragmentId)
	{
		return fragmentId / 10;
	}

	public static int GetWhichFragment (int fragmentId)
	{
		return fragmentId % 10;
	}
}
