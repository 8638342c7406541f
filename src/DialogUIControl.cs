using System;
using UnityEngine;

public class DialogUIControl : BaseWin
{
	public UILabel content;
	private Action closeAction;

	/// <summary>The action runs when the dialog is closed.</summary>
	public void ShowConnectFail (string text, Action closeAction)
	{
		content.text = text;
		this.closeAction = closeAction;
	}

	public override void CloseOwn ()
	{
		base.CloseOwn ();
		if (closeAction != null)
		{
			closeAction ();
		}
	}

	/// <summary>Tells the player that the gems (or gold) for a purchase are short.</summary>
	public static void ShowBuyGemsDialog (bool showBuy, int gold, int gem)
	{
		var dialog = HudManager.Instance.OpenHud (HudType.PanelDialog).BaseWin as DialogUIControl;
		dialog.ShowConnectFail (string.Format (GlobalText.GemsNotEnough, gold, gem), null);
	}
}
