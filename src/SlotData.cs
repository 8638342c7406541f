using System;

/// <summary>
/// One prize. Type is an Item_Type as an int; Probability weighs it within its quality.
/// </summary>
[Serializable]
public class SlotData
{
	public int Id;
	public int Type;
	public int ExtraData;
	public int Amount;
	public int Quality;
	public float Probability;
	public int Weight;
	public string Name;
	public int LeftNum;

	// The wheel's weight per quality: the higher the quality, the rarer.
	private static readonly int[] qualityWeights = { 40, 30, 15, 10, 5 };

	public static int GetWeightByQuality (int quality)
	{
		return qualityWeights[quality - 1];
	}
}
