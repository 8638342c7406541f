using System;

public class SlotControler
{
	public const int OneSlotPrice = 100;

	/// <summary>0 while the daily free draw is due: no free draw was taken today.</summary>
	public static int OneSlotGem
	{
		get
		{
			long last = GameRunningData.LoadData (Pref_Key.FreeSlot_One_New.ToString (), 0L);
			long now = ServerTime.Instance.GetTime (false).currenttimemillis () / 1000;
			bool due = DateTimeOffset.FromUnixTimeSeconds (last).LocalDateTime.Date < DateTimeOffset.FromUnixTimeSeconds (now).LocalDateTime.Date;
			return due ? 0 : OneSlotPrice;
		}
	}

	public static int TenSlotGem
	{
		get { return OneSlotPrice * 9; }
	}
}

public class MedalControler
{
	/// <summary>Adds count to the saved count of that daily task.</summary>
	public static void RefreshCountDailyTask (int task, int count)
	{
		string key = Pref_Key.DailyTask.ToString () + task;
		GameRunningData.SaveData (key, GameRunningData.LoadData (key, 0) + count);
	}
}
