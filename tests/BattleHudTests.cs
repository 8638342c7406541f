/*
 * Checks battle HUD widgets by sending commands to a fresh scene and reading object activity,
 * labels, transforms, audio clips and the collected girl tips. It covers the combo counter's tiers
 * and tip, the score label, the boss warning's pause, damage splashes keyed to the hero's life,
 * clamped life bars and the gold level countdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BattleHudTests
{
	[Fact]
	public void ComboCountsByTierAndTipsAtTwenty ()
	{
		NewScene ();
		Run ("broadcast ADD_COMBO 1");
		// A single hit shows no combo; the counter appears from the second hit.
		Assert.False (On ("Combo/Bg"));
		for (int hits = 2; hits <= 21; hits++)
		{
			Run ("broadcast ADD_COMBO 1");
			Assert.Equal (hits.ToString (), Get<UILabel> ("Combo/Bg/Number").text);
			// Exactly one of the three LianJi tier objects must be active: tier 0 up to 20 hits,
			// tier 1 from 21.
			Assert.Equal (hits <= 20 ? "0" : "1", Enumerable.Range (0, 3).Single (i => On ("LianJi/" + i)).ToString ());
			Assert.Equal (hits % 10 == 0 ? 1.2f : 1, Get<Transform> ("Combo/Bg").localScale.x, 3);
			// Resetting the scale means the next hit's check sees only its own pulse, where
			// multiples of ten scale to 1.2.
			Get<Transform> ("Combo/Bg").localScale = Vector3.one;
		}
		Assert.Contains (Tips.Single (), GlobalText.TipCombo1);
		Assert.Equal (GlobalText.ComboTopColor[1], Get<UILabel> ("Combo/Bg/Number").gradientTop);
		// 21 + 40 = 61 hits reach tier 2, yet no second tip is shown.
		Run ("broadcast ADD_COMBO 40");
		Assert.True (On ("LianJi/2"));
		Assert.Single (Tips);
		Run ("broadcast ADD_COMBO 0");
		Assert.False (On ("Combo/Bg"));
		Assert.Equal (61, BattleScene.Instance.maxCombo);
	}

	[Fact]
	public void ScoreHidesAfterTheFirstFrameAndShowsWhenSent ()
	{
		NewScene ();
		Assert.False (On ("Score"));
		Run ("send Score ShowScore 1234");
		Assert.True (On ("Score"));
		Assert.Equal ("1234", Get<UILabel> ("Score/Number").text);
	}

	[Fact]
	public void WarningPausesOnceAndRestoresWithTheBossTip ()
	{
		NewScene ();
		Time.timeScale = 0.5f;
		// Showing the warning twice still leaves one Warning under UI Root and pauses time once,
		// so finishing restores the earlier 0.5 rather than 0.
		Run ("call Warning ShowWarning", "call Warning ShowWarning");
		Assert.Same (Scene.Find ("UI Root").transform, Get<Transform> ("Warning").parent);
		Assert.Single (Scene.Find ("UI Root").GetComponentsInChildren<Warning> ());
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (AudioManager.warningFilePath, Get<AudioSource> ("Sound").clip.name);
		Run ("send Warning WarningFinish");
		Assert.Equal (0.5f, Time.timeScale);
		Assert.False (On ("Warning"));
		Assert.Equal (GlobalText.TipBoss, Tips.Single ());
	}

	[Fact]
	public void DamageSplashesShowByLostLife ()
	{
		NewScene ();
		Run ("broadcast SHOW_DAMAGEEFFECT");
		Assert.True (On ("Damage"));
		// Skip (1) drops RandomBlood's own transform, which GetComponentsInChildren includes; at
		// full life no splash is active.
		Assert.DoesNotContain (Scene.Find ("RandomBlood").GetComponentsInChildren<Transform> ().Skip (1), t => t.gameObject.activeSelf);
		Run ("set Hero Hero life 0", "broadcast SHOW_DAMAGEEFFECT");
		foreach (var blood in Scene.Find ("RandomBlood").GetComponentsInChildren<Transform> ().Skip (1))
		{
			Assert.True (blood.gameObject.activeSelf);
			Assert.InRange (blood.localPosition.x, -640, 640);
			Assert.InRange (blood.localPosition.y, -360, 360);
		}
		// Splashes go out after 16 frames, while the damage overlay lasts 15 frames more.
		Run ("frames 16");
		Assert.False (On ("RandomBlood/0"));
		Assert.True (On ("Damage"));
		Run ("frames 15");
		Assert.False (On ("Damage"));
	}

	[Fact]
	public void LifeBarsClampAndFollow ()
	{
		NewScene ();
		Run ("send BossBlood UpdateLifeBar 1.5");
		Assert.Equal (1, Get<Transform> ("BossBloodShadow/Life").localScale.x);
		Run ("send BossBlood UpdateLifeBar -0.5");
		Assert.Equal (0, Get<Transform> ("BossBlood/Life").localScale.x);
		Run ("send BossBlood UpdateLifeBar 0.4");
		Assert.Equal (0.4f, Get<Transform> ("BossBloodShadow/Life").localScale.x);
		Run ("send BossBlood HideBlood");
		Assert.False (On ("BossBlood"));

		// A life of 150, above the bar's maximum, still fills it only to 1 and reads 100/100.
		Run ("set Hero Hero life 150", "send HeroBlood Init 0 1.5");
		Assert.Equal (1, Get<UI2DSprite> ("HeroBlood/Fill").fillAmount);
		Assert.Equal ("100/100", Get<UILabel> ("HeroBlood/Text").text);
	}

	[Fact]
	public void GoldLevelCountsDownToTimeOut ()
	{
		NewScene ();
		Run ("send GoldTime StartTimeCount @BossBlood");
		Assert.True (On ("GoldTime"));
		Assert.False (On ("QuestInfo"));
		Assert.Equal (AudioManager.ExtraRewardFilePath, Get<AudioSource> ("Music").clip.name);
		// After 150 frames about 5 is left and the boss bar, passed in as the timer's bar, is half
		// full; 160 more frames time it out at 0.
		Run ("frames 150");
		Assert.InRange (float.Parse (Get<UILabel> ("GoldTime/Number").text), 4.9f, 5.1f);
		Assert.InRange (Get<Transform> ("BossBlood/Life").localScale.x, 0.49f, 0.51f);
		Run ("frames 160");
		var timer = Get<GoldLevel_ExtraTime> ("GoldTime");
		Assert.True (timer.extraReward_TimeOut);
		Assert.Equal ("0", Get<UILabel> ("GoldTime/Number").text);
		Assert.Equal (0, Get<Transform> ("BossBlood/Life").localScale.x);
	}
}
