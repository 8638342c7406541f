/*
 * Outer window for the wheel. After base user-data initialisation or registration succeeds, it
 * uses the cached wheel data or requests it; the success handler does nothing with the data. A
 * failure logs the error and shows a connect-fail dialog that closes the window.
 */
using System;
using Broadcast;
using UnityEngine;

public class BigWheelUIControler : ServerBaseWin
{
	public override bool InitUserData ()
	{
		CollectInfoManager.OrdinaryEvent ("OpenBigWheel");
		if (base.InitUserData ())
		{
			RefreshData ();
			return true;
		}
		return false;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		GameUIControler.SetTitle (string.Empty);
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
	}

	public override void RegistSuccess ()
	{
		base.RegistSuccess ();
		RefreshData ();
	}

	/// <summary>
	/// 获取排行榜信息
	/// </summary>
	private void RefreshData ()
	{
		if (String.IsNullOrEmpty (ServerLogic.Instance.serviceBigWheelData))
		{
			ServerLogic.Instance.GetPKInfo (initPKinfoSuccess, initPKinfoFail, false);
		} else
		{
			initPKinfoSuccess (ServerLogic.Instance.serviceBigWheelData);
		}
	}

	private void initPKinfoSuccess (string _pkJson)
	{
	}

	private void initPKinfoFail (string _err)
	{
		Debug.LogError (_err);
		(HudManager.Instance.OpenHud (HudType.PanelDialog).BaseWin as DialogUIControl)
			.ShowConnectFail (GlobalText.ConnectFail, CloseOwn);
	}
	// 判断是否正在抽奖中
	public BigWheel mainSlot;

	/// <summary>
	/// Refuses to close while the wheel animation is running.
	/// </summary>
	public override void CloseOwn ()
	{
		if (mainSlot.scrollFlag)
		{
			return;
		}
		base.CloseOwn ();
	}
}
