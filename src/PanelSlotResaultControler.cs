using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows each prize as an EndSlotUI card, which grants the prize and turns to show it.
/// </summary>
public class PanelSlotResaultControler : BaseWin
{
	public Transform grid;
	public GameObject cardPrefab;
	public int cardSpace = 160;

	public void Init (bool isOneSlot, List<SlotData> slots)
	{
		grid.DestroyAllChild ();
		for (int i = 0; i < slots.Count; i++)
		{
			GameObject card = Object.Instantiate (cardPrefab);
			card.name = i.ToString ();
			grid.AttachChild (card.transform);
			card.transform.localPosition = new Vector3 (cardSpace * (i % 5), -cardSpace * (i / 5), 0);
			EndSlotUI slot = card.GetComponent<EndSlotUI> ();
			slot.Init (slots[i]);
			slot.SlotResault ();
		}
	}
}
