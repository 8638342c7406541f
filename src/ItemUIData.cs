using System;
using UnityEngine;

/// <summary>
/// An item to show: what it is and how many. The view that InitUI builds is the subclass's.
/// </summary>
[Serializable]
public abstract class ItemUIData
{
	public Item_Type Type;
	public int ExtraData;
	public int Num;
	public int Quality;
	public float Probability;
	public string Text;

	public ItemUIData (SlotData s)
		: this ((Item_Type)s.Type, s.ExtraData, s.Amount, s.Quality, s.Probability, s.Name)
	{
	}

	public ItemUIData (Item_Type type, int extraData, int num, int quality, float probability, string text)
	{
		Type = type;
		ExtraData = extraData;
		Num = num;
		Quality = quality;
		Probability = probability;
		Text = text;
	}

	public abstract Transform InitUI (Transform item_Transform, Transform parent, int pos);
}
