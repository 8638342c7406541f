using UnityEngine;

/// <summary>A prize on the wheel, shown through EndItem's item view.</summary>
public class ItemUIShow : MonoBehaviour
{
	public Transform item_Transform;

	public void Init (SlotData slot)
	{
		new EndItem (slot).InitUI (item_Transform, transform, 0);
	}
}
