using System.Collections.Generic;
using UnityEngine;

public enum HudType
{
	None,
	Level_PanelMain,
	PanelActiveCenter,
	PanelBig_Wheel,
	PanelEndLess,
	PanelSimpleDialog,
	PanelDialog,
	PanelSlotResult,
}

public class HudInfo
{
	public BaseWin BaseWin;
	// The window that closing this one returns to.
	public HudType backType;
}

/// <summary>
/// Sits on the HUD root. A window is made from the prefab that its row in Hud.csv names, under this
/// root; a window that is open is returned as it is.
/// </summary>
public class HudManager : MonoBehaviour
{
	public static HudManager Instance;
	private Dictionary<HudType, HudInfo> openHuds = new Dictionary<HudType, HudInfo> ();

	void Awake ()
	{
		Instance = this;
	}

	public HudInfo OpenHud (HudType type, bool back = false, HudType backType = HudType.None)
	{
		HudInfo info;
		if (!openHuds.TryGetValue (type, out info))
		{
			info = new HudInfo ();
			info.backType = back ? backType : HudType.None;
			openHuds[type] = info;
			GameObject prefab = Resources.Load<GameObject> (DataManager.HudCsvDatas.GetObject (type.ToString ()).PrefabPath);
			GameObject win = Object.Instantiate (prefab);
			win.name = type.ToString ();
			transform.AttachChild (win.transform);
			info.BaseWin = win.GetComponent<BaseWin> ();
		}
		return info;
	}

	public void CloseHud (BaseWin win)
	{
		foreach (var pair in openHuds)
		{
			if (pair.Value.BaseWin == win)
			{
				openHuds.Remove (pair.Key);
				Object.Destroy (win.gameObject);
				if (pair.Value.backType != HudType.None)
				{
					OpenHud (pair.Value.backType);
				}
				return;
			}
		}
	}
}
