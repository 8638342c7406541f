/*
 * Shows server activities as horizontal pages, followed by one extra trailing page, with left and
 * right arrows to move between them. On enable the window starts listening for web-view callbacks
 * and loads activity data, either from the cached string on ServerLogic or by a server request.
 * activityCenterSuccess builds one page per activity and names each page by its index.
 * UICenterOnChild reports which page is centred, and OnCenterCallback turns that page's name into
 * currZoneID, then updates the tip and the arrows. The arrow clicks and ScrallToZone move by index
 * and call the same callback.
 */
using System;
using System.Collections.Generic;
using Broadcast;
using UnityEngine;
using Random = UnityEngine.Random;

public class ActiveCenterUIControler : BaseWin
{
	//滚动的区域
	public Transform activityRoot;
	/// <summary>
	/// Parsed activities. Count is also the index of the trailing page, so valid page indices run
	/// from 0 to Count.
	/// </summary>
	public List<ActiveCenterBean> activitys;
	private UICenterOnChild centerChild;

	/// <summary>
	/// Index of the centred page, parsed from that page's name.
	/// </summary>
	public int currZoneID = 0;
	//显示出第几条记录
	public Transform Tips;
	//左右按钮
	public Transform leftButton;
	public Transform rightButton;


	#region     方法

	public override void OnEnable ()
	{
		base.OnEnable ();
		GameUIControler.SetTitle (string.Empty);
		// Added here and released in OnDisable, so web-view messages reach only an enabled window.
		BroadcastMsg.Instance.AddListener<string> (MSG_HUD.WEBVIEW_CALLBACK.ToString (), WebViewCallBack);
		CollectInfoManager.OrdinaryEvent ("OpenActive");
		RefreshActive ();
	}

	//刷新活动列表
	private void RefreshActive ()
	{
		// A non-empty cached string is parsed straight away. Otherwise the request calls
		// activityCenterSuccess or activityCenterFail.
		if (string.IsNullOrEmpty (ServerLogic.Instance.serviceActiveData))
		{
			ServerLogic.Instance.GetActivityCenterInfo (activityCenterSuccess, activityCenterFail, false);
		} else
		{
			activityCenterSuccess (ServerLogic.Instance.serviceActiveData);
		}
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
		BroadcastMsg.Instance.ReleaseListener<string> (MSG_HUD.WEBVIEW_CALLBACK.ToString (), WebViewCallBack);
	}

	/// <summary>
	/// Only the values "1" and "4" do anything. Each compares the player's level with OpenLevel in
	/// the HUD table row for the target panel. A player on level 3 facing an OpenLevel of 5 gets a
	/// tip dialog and this window stays open. Otherwise the window closes itself and the wheel or
	/// endless panel opens.
	/// </summary>
	public void WebViewCallBack (string tContent)
	{
		if (string.IsNullOrEmpty (tContent))
		{
			return;
		}
		if (tContent.Equals ("1"))
		{
			if (GameRunningData.Instance.CurrLevel <
			    DataManager.HudCsvDatas.GetObject (HudType.PanelBig_Wheel.ToString ()).OpenLevel)
			{
				(HudManager.Instance.OpenHud (HudType.PanelSimpleDialog).BaseWin as SimpleDialog)
					.ShowTips (GlobalText.BigWheelNotOpened);
			} else
			{
				CloseOwn ();
				HudManager.Instance.OpenHud (HudType.PanelBig_Wheel, true, HudType.Level_PanelMain);
			}
			return;
		}
		if (tContent.Equals ("4"))
		{
			if (GameRunningData.Instance.CurrLevel <
			    DataManager.HudCsvDatas.GetObject (HudType.PanelEndLess.ToString ()).OpenLevel)
			{
				(HudManager.Instance.OpenHud (HudType.PanelSimpleDialog).BaseWin as SimpleDialog)
					.ShowTips (GlobalText.EndlessNotOpened);
			} else
			{
				CloseOwn ();
				HudManager.Instance.OpenHud (HudType.PanelEndLess, true, HudType.Level_PanelMain);
			}
			return;
		}

	}

	/// <summary>
	/// GetActiveCenterData returns an empty list on malformed data, in which case only the trailing
	/// page is built, at index 0. Pages sit 500 units apart: with three activities they are at x =
	/// 0, 500 and 1000, and the trailing page is at 1500 and named "3".
	/// </summary>
	private void activityCenterSuccess (string _param)
	{
		activitys = JsonUtil.GetActiveCenterData (_param);
		// The pages of an earlier enable go, so each enable shows one set.
		activityRoot.DestroyAllChild ();
		for (int x = 0; x < activitys.Count; x++)
		{
			Transform item = PoolManager.Instance.BorrowResource (PoolManager.ActivityScrollViewFilePath).transform;
			activityRoot.AttachChild (item);
			var obj = item.GetComponent<ActiveCenterItem> ();
			obj.InitData (activitys[x]);
			item.localPosition = new Vector3 (500 * x, 0, 0);
			// The name must stay the plain index, because OnCenterCallback calls int.Parse on it
			// and ScrallToZone finds pages by it.
			item.name = x.ToString ();
		}
		Transform feedback = PoolManager.Instance.BorrowResource (PoolManager.Activity2ScrollViewFilePath).transform;
		activityRoot.AttachChild (feedback);
		feedback.localPosition = new Vector3 (500 * activitys.Count, 0, 0);
		feedback.name = activitys.Count.ToString ();

		// AddMissingComponent reuses the component across enables, while onCenter and
		// springStrength are set again each time.
		centerChild = activityRoot.gameObject.AddMissingComponent<UICenterOnChild> ();

		centerChild.onCenter = OnCenterCallback;

		centerChild.springStrength = 5.0f;
	}

	/// <summary>
	/// The dialog is given CloseOwn, so a failed load leads to the window closing.
	/// </summary>
	private void activityCenterFail (string _param)
	{
		(HudManager.Instance.OpenHud (HudType.PanelDialog).BaseWin as DialogUIControl).ShowConnectFail (
			GlobalText.ConnectFail, CloseOwn);
	}

	private void OnCenterCallback (GameObject centeredObject)
	{
		currZoneID = int.Parse (centeredObject.name);
		Tips.SetChildActive (currZoneID.ToString ());
		LeftRightRefresh ();
	}

	public void LeftOnClick ()
	{
		ScrallToZone (currZoneID - 1);
	}

	public void RightOnClick ()
	{
		ScrallToZone (currZoneID + 1);
	}


	private void LeftRightRefresh ()
	{
		// The right arrow is mirrored (x scale -1) and shown while a page lies to the right (the
		// trailing page is the last). The left arrow shows on any page after 0. A zero scale hides an arrow.
		rightButton.localScale = (currZoneID < activitys.Count) ? new Vector3 (-1, 1, 1) : Vector3.zero;
		leftButton.localScale = (currZoneID > 0) ? Vector3.one : Vector3.zero;
	}


	/// <summary>
	/// Finds the page by its index name. An index out of range, such as -1 from the left arrow on
	/// page 0, finds no child, and nothing happens. A found page is scrolled to through
	/// ScrallToThis, and OnCenterCallback is then called directly so the index, tip and arrows
	/// update at once.
	/// </summary>
	public void ScrallToZone (int zoneID)
	{
		if (activityRoot.FindChild (zoneID.ToString ()) != null)
		{
			activityRoot.FindChild (zoneID.ToString ()).GetComponent<ActiveCenterItem> ().ScrallToThis ();
			OnCenterCallback (activityRoot.FindChild (zoneID.ToString ()).gameObject);
		}
	}
	#endregion
}
