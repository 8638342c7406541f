using UnityEngine;

/// <summary>
/// Stand-in for the analytics service, which is not rebuilt: each event is written to the log.
/// </summary>
public class CollectInfoManager
{
	public static void OrdinaryEvent (string eventName)
	{
		Debug.Log ("event: " + eventName);
	}

	public static void Slot_SlotComplete (string count)
	{
		OrdinaryEvent ("Slot_SlotComplete " + count);
	}

	public static void Slot_FreeSlotComplete (string count)
	{
		OrdinaryEvent ("Slot_FreeSlotComplete " + count);
	}

	public static void Click_GiftIAP_BattleRole (string[] ids)
	{
		OrdinaryEvent ("Click_GiftIAP_BattleRole " + string.Join (",", ids));
	}
}
