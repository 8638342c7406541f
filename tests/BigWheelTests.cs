/*
 * Exercises the big wheel panel: a free single spin, a paid ten-draw, and draws refused for lack
 * of gems or remaining times. Prizes are checked against player prefs through StockKey. A spin is
 * followed frame by frame until scrollFlag drops and the result panel opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BigWheelTests
{
	/// <summary>
	/// Maps a prize to the pref key that holds its stock: Gold and Gem have their own keys, and any
	/// other type is its Item_Type name joined to ExtraData by an underscore.
	/// </summary>
	static string StockKey (SlotData s)
	{
		return s.Type == (int)Item_Type.Gold ? "Gold" : s.Type == (int)Item_Type.Gem ? "Gem" : (Item_Type)s.Type + "_" + s.ExtraData;
	}

	[Fact]
	public void AFreeSpinStopsOnTheDrawnPrizeAndGrantsIt ()
	{
		NewScene ();
		Run ("pref BigWheelTimes 3", "open PanelBig_Wheel");
		Assert.Equal ("10001", GameRunningData.Instance.UserId);
		Assert.NotNull (ServerLogic.Instance.serviceBigWheelData);
		var wheel = Get<BigWheel> ("Wheel");
		var eight = wheel.m_SlotData.ToList ();
		Assert.Equal (8, Scene.Find ("Wheel/Slots").transform.childCount);
		Assert.Equal ("免费", Get<UILabel> ("OneCost").text);
		Assert.Equal (SlotControler.TenSlotGem.ToString (), Get<UILabel> ("TenCost").text);

		// Reopening shows the same eight.
		Run ("send PanelBig_Wheel CloseOwn", "open PanelBig_Wheel");
		wheel = Get<BigWheel> ("Wheel");
		Assert.Equal (eight.Select (StockKey), wheel.m_SlotData.Select (StockKey));

		// The second spin and the close arrive while the wheel turns and are ignored, so the panel
		// stays open and DailyTask8 counts one draw.
		Run ("send Wheel Invoke_OneSlot", "send Wheel Invoke_OneSlot", "send PanelBig_Wheel CloseOwn");
		Assert.True (wheel.scrollFlag);
		Assert.NotNull (Scene.Find ("PanelBig_Wheel"));
		Assert.Equal (1, Pref ("DailyTask8"));
		Assert.True (Pref ("FreeSlot_One_New") > 0);
		while (wheel.scrollFlag)
		{
			Run ("frames 1");
		}
		float stop = Get<Transform> ("TurnRoot").localEulerAngles.z;
		// The result panel opens only after the wheel stops and 19 further frames pass; 17 frames
		// are not enough.
		Run ("frames 17");
		Assert.Null (Scene.Find ("PanelSlotResult"));
		Run ("frames 2");

		SlotData prize = Get<EndSlotUI> ("PanelSlotResult/Grid/0").slotData;
		int index = eight.FindIndex (s => s.Type == prize.Type && s.ExtraData == prize.ExtraData && s.Amount == prize.Amount && s.Quality == prize.Quality);
		// The eight slots are 45 degrees apart and slot 0 stops at 338; for example, index 7 gives
		// (338 - 315 + 360) % 360 = 23.
		Assert.Equal ((338 - 45 * index + 360) % 360, stop);
		Assert.Equal (prize.Amount, Pref (StockKey (prize)));
		Assert.Equal (prize.Quality == 5 ? GlobalText.TipGirlLottery3 : prize.Quality == 4 ? GlobalText.TipGirlLottery2 : GlobalText.TipGirlLottery1, Tips.Single ());
		Assert.Equal (1, Pref ("OneSlotCount"));
		Assert.Equal (0, Get<Transform> ("TurnRoot").localEulerAngles.z);
		// After the spin the wheel rests at 0 and holds a new set of eight, saved as JSON under
		// SlotsResult, and the single spin is no longer free.
		Assert.Equal (LitJson.JsonMapper.ToJson (wheel.m_SlotData), PlayerPrefs.GetString ("SlotsResult", null));
		Assert.NotSame (eight, wheel.m_SlotData);
		Assert.Equal (SlotControler.OneSlotPrice.ToString (), Get<UILabel> ("OneCost").text);
	}

	[Fact]
	public void TenDrawsPayAndGrantTenPrizes ()
	{
		NewScene ();
		Run ("pref Gem 1000", "open PanelBig_Wheel", "send Wheel Invoke_TenSlot");
		var prizes = Scene.Find ("PanelSlotResult/Grid").GetComponentsInChildren<EndSlotUI> ().Select (c => c.slotData).ToList ();
		// The ten draws split by quality 1 to 5 as 3, 3, 2, 1 and 1.
		Assert.Equal (new[] { 3, 3, 2, 1, 1 }, Enumerable.Range (1, 5).Select (q => prizes.Count (p => p.Quality == q)));
		Assert.Equal (1000 - SlotControler.TenSlotGem + prizes.Where (p => StockKey (p) == "Gem").Sum (p => p.Amount), Pref ("Gem"));
		foreach (var key in prizes.Select (StockKey).Distinct ().Where (k => k != "Gem"))
		{
			Assert.Equal (prizes.Where (p => StockKey (p) == key).Sum (p => p.Amount), Pref (key));
		}
		Assert.Equal (1, Pref ("TenSlotCount"));
		Assert.Equal (10, Pref ("DailyTask8"));
	}

	[Fact]
	public void ShortOfGemsOrOfTimesNothingTurns ()
	{
		NewScene ();
		// Setting FreeSlot_One_New to the current time in seconds leaves no free spin, so 99 gems
		// fall short of the price.
		Run ("pref BigWheelTimes 3", "pref FreeSlot_One_New " + ServerTime.Instance.GetTime (false).currenttimemillis () / 1000, "pref Gem 99", "open PanelBig_Wheel", "send Wheel Invoke_OneSlot");
		Assert.Equal (string.Format (GlobalText.GemsNotEnough, 0, SlotControler.OneSlotPrice), Get<UILabel> ("PanelDialog/Content").text);
		Assert.Equal (99, Pref ("Gem"));
		Assert.False (Get<BigWheel> ("Wheel").scrollFlag);

		Run ("send PanelDialog CloseOwn", "pref Gem 100", "pref BigWheelTimes 0", "send Wheel Invoke_OneSlot", "frames 30");
		Assert.Equal (GlobalText.BigWheelNoTimes, Get<UILabel> ("PanelSimpleDialog/Tips").text);
		Assert.Equal (0, Get<Transform> ("TurnRoot").localEulerAngles.z);
		Assert.Equal (100, Pref ("Gem"));

		// Nothing was paid, and the next draw with times left turns.
		Run ("send PanelSimpleDialog CloseOwn", "pref BigWheelTimes 1", "send Wheel Invoke_OneSlot");
		// Paying from exactly 100 leaves 0, so the spin cost the whole balance.
		Assert.Equal (0, Pref ("Gem"));
		Assert.True (Get<BigWheel> ("Wheel").scrollFlag);
	}
}
