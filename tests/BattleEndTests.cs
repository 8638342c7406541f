/*
 * Drives the battle scene through Play's command strings and checks how a level ends. It covers
 * the aircraft trigger, which completes a win once and only for the hero, a hero fragment reward
 * card, and the partner gift purchase. Each test begins with NewScene, so the scene and the
 * collected tips start fresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class BattleEndTests
{
	[Fact]
	public void TheHeroReachingTheAircraftEndsTheLevelOnce ()
	{
		NewScene ();
		var scene = BattleScene.Instance;
		Assert.Equal (10, Get<BoxCollider2D> ("Aircraft").size.y);
		// An enemy entering the trigger must leave the scene incomplete; only the hero ends the
		// level.
		Run ("send Aircraft OnTriggerEnter2D @Enemy");
		Assert.False (scene.isComplete);
		Run ("send Aircraft OnTriggerEnter2D @Hero");
		Assert.True (scene.quest.objectives.isFinished && scene.quest.isFinished);
		Assert.True (scene.isComplete && scene.isWin);
		Assert.False (Get<Collider2D> ("Aircraft").enabled);
		// Clearing isWin lets the stay event below show whether the trigger would win a second
		// time, now that its collider is disabled.
		scene.isWin = false;
		Run ("send Aircraft OnTriggerStay2D @Hero");
		Assert.False (scene.isWin);
	}

	[Fact]
	public void AHeroFragmentCardGrantsItAndShowsNameHeadAndCount ()
	{
		NewScene ();
		var fragment = DataManager.SlotDatas.GetObject (5);
		(HudManager.Instance.OpenHud (HudType.PanelSlotResult).BaseWin as PanelSlotResaultControler).Init (true, new List<SlotData> { fragment });
		var card = Get<EndSlotUI> ("PanelSlotResult/Grid/0");
		Assert.Same (card.qualitiesBg[2], card.spriteBg.sprite2D);
		Assert.True (On ("Grid/0/Light/3"));
		Assert.Equal (5, Pref ("CharacterFragment_10010"));
		Assert.Equal (AudioManager.OpenFilePath, Get<AudioSource> ("Sound").clip.name);
		Assert.NotNull (Scene.Find ("Grid/0/GETAnim"));

		// The flip plays on a paused reward screen too.
		Time.timeScale = 0;
		// Even with time scale at 0, ten frames are enough for the flip to finish back at 0
		// degrees.
		Run ("frames 10");
		Assert.Equal (0, Get<Transform> ("Grid/0/Item").localEulerAngles.y);
		string view = "Grid/0/Item/EndSlotItem/SlotCharacterFragment";
		Assert.True (On (view));
		Assert.Equal ("剑士", Get<UILabel> (view).text);
		Assert.Equal ("碎片X5", Get<UILabel> (view + "/Text").text);
		Assert.NotNull (Scene.Find (view + "/Root/1001"));
		Assert.True (On (view + "/Quality/3"));

		Run ("send Grid/0 DeletChild");
		Assert.Equal (0, Get<Transform> ("Grid/0/Item").childCount);
		Assert.Null (Scene.Find ("Grid/0/GETAnim"));
	}

	[Fact]
	public void ThePartnerGiftIsRefusedUnpaidAndGrantsTheHeroWhenPaid ()
	{
		NewScene ();
		Run ("send PartnerGift OnClick");
		Assert.Equal (1002, Get<PartnerGiftButton> ("PartnerGift").heroId);
		Assert.False (Util.IsHaveHero (1002));
		// The first click above was unpaid and granted nothing; this makes the next purchase
		// succeed.
		Billing.Store.PayNextPurchase ();
		Run ("send PartnerGift OnClick");
		Assert.True (Util.IsHaveHero (1002));
	}
}
