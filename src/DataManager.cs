/*
 * Loads game tables from CSV text assets. Each CsvTable reads its file once when built, fills one
 * object per non-empty row by setting the public field that each header cell names, and indexes
 * rows by the text of their first cell. DataManager holds one static table per data file and looks
 * heroes and weapons up by id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A table read from a CSV TextAsset: the header names the public fields, and rows are looked up by
/// their first column.
/// </summary>
public class CsvTable<T> where T : new()
{
	public List<T> Objects = new List<T> ();
	private Dictionary<string, T> byKey = new Dictionary<string, T> ();

	public CsvTable (string path)
	{
		// Carriage returns are dropped, so files with CRLF line ends split the same way as files
		// with LF.
		string[] lines = Resources.Load<TextAsset> (path).text.Replace ("\r", "").Split ('\n');
		string[] header = lines[0].Split (',');
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Length == 0)
			{
				continue;
			}
			// A plain comma split, so a cell cannot hold a comma itself.
			string[] cells = lines[i].Split (',');
			T row = new T ();
			for (int c = 0; c < header.Length; c++)
			{
				FieldInfo field = typeof (T).GetField (header[c]);
				field.SetValue (row, Convert.ChangeType (cells[c], field.FieldType, CultureInfo.InvariantCulture));
			}
			Objects.Add (row);
			// A later row with the same first cell replaces the earlier one in the index, while
			// both stay in Objects.
			byKey[cells[0]] = row;
		}
	}

	public T GetObject (object key)
	{
		// The key goes through ToString, so an int id of 5 matches a row whose first cell is "5".
		return byKey[key.ToString ()];
	}
}

public class HudCsvData
{
	public string Name;
	public string PrefabPath;
	public int OpenLevel;
}

public class SlotQualityData
{
	public int Id;
	public float Probability;
	public int Quality1, Quality2, Quality3, Quality4, Quality5;
}

public class GiftData
{
	public int Id;
	public int Gift1ExtraData;
	public string TalkingDataID;
}

public class HeroData
{
	public int Id;
	public string Name;
	public string PrefabHeadPath;
}

public class WeaponData
{
	public int Id;
	public string Name;
	public string IconPrefab;
}

public class DataManager
{
	public static readonly CsvTable<HudCsvData> HudCsvDatas = new CsvTable<HudCsvData> ("Data/Hud");
	public static readonly CsvTable<SlotQualityData> SlotQuality = new CsvTable<SlotQualityData> ("Data/SlotQuality");
	public static readonly CsvTable<SlotData> SlotDatas = new CsvTable<SlotData> ("Data/Slot");
	public static readonly CsvTable<GiftData> GiftDatas = new CsvTable<GiftData> ("Data/Gift");
	private static readonly CsvTable<HeroData> HeroDatas = new CsvTable<HeroData> ("Data/Hero");
	private static readonly CsvTable<WeaponData> WeaponDatas = new CsvTable<WeaponData> ("Data/Weapon");

	public static HeroData GetBaseHeroData (int id)
	{
		return HeroDatas.GetObject (id);
	}

	public static WeaponData GetBaseWeaponData (int id)
	{
		return WeaponDatas.GetObject (id);
	}
}
