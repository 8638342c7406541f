/*
 * Drives the activity center through scripted commands. The tests check its pages, arrows and page
 * tips, its reuse of the server reply, and that the wheel opens only at level 5. They also check
 * that an unreachable server closes the center behind a connect-fail dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ActiveCenterTests
{
	[Fact]
	public void PagesThroughTheServersActivitiesAndReusesTheReply ()
	{
		NewScene ();
		Run ("open PanelActiveCenter", "frames 1");
		var pages = Scene.Find ("PanelActiveCenter/Pages").transform;
		// Four pages sit 500 apart along x, page i at 500 × i.
		Assert.Equal (new[] { "0:0", "1:500", "2:1000", "3:1500" }, Enumerable.Range (0, pages.childCount).Select (i => pages.GetChild (i).name + ":" + pages.GetChild (i).localPosition.x));
		Assert.Equal ("Activity/Wheel", Get<UI2DSprite> ("PanelActiveCenter/Pages/0/Picture").sprite2D.name);
		Assert.StartsWith ("http://", Get<UI2DSprite> ("PanelActiveCenter/Pages/1/Picture").sprite2D.name);
		// Five right clicks walk pages 0 to 3, and the fifth stays on page 3. Left's x scale is 1
		// once a page lies to its left, else 0. Right's is -1 until the last page, then 0. For
		// example, click 4 gives page 3, Left 1, Right 0.
		for (int click = 0; click <= 4; click++)
		{
			int page = System.Math.Min (click, 3);
			Assert.Equal (new[] { page }, Enumerable.Range (0, 4).Where (i => On ("PanelActiveCenter/Tips/" + i)));
			Assert.Equal (page > 0 ? 1 : 0, Get<Transform> ("PanelActiveCenter/Left").localScale.x);
			Assert.Equal (page < 3 ? -1 : 0, Get<Transform> ("PanelActiveCenter/Right").localScale.x);
			Run ("send PanelActiveCenter RightOnClick");
		}
		// One left click from page 3 lands on page 2.
		Run ("send PanelActiveCenter LeftOnClick");
		Assert.True (On ("PanelActiveCenter/Tips/2"));

		// Hidden and shown again, the window keeps one set of pages.
		Scene.Find ("PanelActiveCenter").SetActive (false);
		Scene.Find ("PanelActiveCenter").SetActive (true);
		Assert.Equal (4, pages.childCount);

		// A second open asks nothing: the kept reply builds the pages.
		string baseUrl = ServerLogic.BaseUrl;
		ServerLogic.BaseUrl = "http://127.0.0.1:9/";
		Run ("send PanelActiveCenter CloseOwn", "open PanelActiveCenter");
		// BaseUrl is static, so it is restored at once, before later opens.
		ServerLogic.BaseUrl = baseUrl;
		Assert.Equal (4, Scene.Find ("PanelActiveCenter/Pages").transform.childCount);
		Assert.Null (Scene.Find ("PanelDialog"));
	}

	[Fact]
	public void TheWheelOpensFromTheCenterOnlyAtItsLevel ()
	{
		NewScene ();
		// At level 4 the callback only shows BigWheelNotOpened; at level 5 the same callback opens
		// the wheel and closes the center.
		Run ("pref CurrLevel 4", "open PanelActiveCenter", "broadcast WEBVIEW_CALLBACK \"1\"");
		Assert.Equal (GlobalText.BigWheelNotOpened, Get<UILabel> ("PanelSimpleDialog/Tips").text);
		Assert.NotNull (Scene.Find ("PanelActiveCenter"));
		Assert.Null (Scene.Find ("PanelBig_Wheel"));

		Run ("send PanelSimpleDialog CloseOwn", "pref CurrLevel 5", "broadcast WEBVIEW_CALLBACK \"1\"");
		Assert.Null (Scene.Find ("PanelActiveCenter"));
		Assert.NotNull (Scene.Find ("PanelBig_Wheel"));
		Run ("send PanelBig_Wheel CloseOwn");
		Assert.Null (Scene.Find ("PanelBig_Wheel"));
		Assert.NotNull (Scene.Find ("Level_PanelMain"));

		// The closed center no longer listens.
		Run ("broadcast WEBVIEW_CALLBACK \"4\"");
		Assert.Null (Scene.Find ("PanelSimpleDialog"));
	}

	[Fact]
	public void AnUnreachableServerShowsConnectFailAndClosesTheCenter ()
	{
		NewScene ();
		string baseUrl = ServerLogic.BaseUrl;
		ServerLogic.BaseUrl = "http://127.0.0.1:9/";
		Run ("open PanelActiveCenter");
		ServerLogic.BaseUrl = baseUrl;
		Assert.Equal (GlobalText.ConnectFail, Get<UILabel> ("PanelDialog/Content").text);
		Run ("send PanelDialog CloseOwn");
		Assert.Null (Scene.Find ("PanelDialog"));
		Assert.Null (Scene.Find ("PanelActiveCenter"));
	}
}
