/*
 * Runs a prize wheel with eight slots and two kinds of draw. The eight slots are built once and
 * saved under the SlotsResult preference: a quality profile is drawn by probability, then items of
 * each quality, and eight of them are laid out in a circle. A single draw pays, picks one of the
 * eight by quality weight, and Update rotates TurnRoot toward that slot's sector. When the wheel
 * stops, ShowResault shows the prize and rolls a new set of eight. A ten draw pays and shows ten
 * prizes at once with no spin. scrollFlag marks a running animation, and scrollEndFlag is false
 * from payment until the result is shown; either one blocks a new draw.
 */
using System;
using System.Collections.Generic;
using Broadcast;
using UnityEngine;
using Random = UnityEngine.Random;

public class BigWheel : BaseWin
{
	public List<SlotData> m_SlotData;
	/// <summary>
	/// item_Space is the circle radius and itemCount the number of sectors. Both InitUI and
	/// StartScroll divide by itemCount.
	/// </summary>
	public int item_Space = 0;
	public int itemCount_Space = 0;
	public int itemCount = 0;
	public Transform Slot_Root;
	public Transform TurnRoot;

	public bool scrollFlag = false;
	public bool scrollEndFlag = true;
	private float scrollDistance = 0;
	private float scrollDistanceTemp = 0;
	/// <summary>
	/// Degrees per second. Update uses a third of this speed on the final turn.
	/// </summary>
	public int scrollSpeedScale = 15;

	private Dictionary<int, List<SlotData>> _slotdatas = new Dictionary<int, List<SlotData>> ();
	public Transform timesUI;
	public UILabel lotterysUI;
	public AudioSource audioSource;
	public UILabel OneSlotCost;
	public UILabel TenSlotCost;

	private List<SlotData> _slotDataResaults; //result

	private List<SlotData> _slotsEight;
	private SlotData _oneSlotResult;

	public override void OnEnable ()
	{
		base.OnEnable ();
		scrollFlag = false;
		scrollEndFlag = true;
		RefreshInfo ();
		RefreshItems ();
	}

	/// <summary>
	/// A one-draw cost of 0 is shown as the free label instead of a number.
	/// </summary>
	private void RefreshInfo ()
	{
		if (SlotControler.OneSlotGem == 0)
		{
			OneSlotCost.text = "免费";
		} else
		{
			OneSlotCost.text = SlotControler.OneSlotGem.ToString ();
		}
		TenSlotCost.text = SlotControler.TenSlotGem.ToString ();
	}

	/// <summary>
	/// Resets the rotation to 0 and loads the saved eight. A new set is made only when none is
	/// saved or force is true. ShowResault passes true, so the layout lasts across openings until a
	/// single draw finishes.
	/// </summary>
	private void RefreshItems (bool force = false)
	{
		// 重置转盘位置
		SlotUIGridPos (TurnRoot, 0);
		_slotsEight = GameRunningData.Load<List<SlotData>> (Pref_Key.SlotsResult.ToString (), null);
		if (_slotsEight == null || force)
		{
			_slotsEight = GetSlotsResult ();
			GameRunningData.Save (Pref_Key.SlotsResult.ToString (), _slotsEight);
		}

		InitUI (_slotsEight);
	}

	// 随机拿8种奖励
	private List<SlotData> GetSlotsResult ()
	{
		List<SlotData> resault = new List<SlotData> ();
		//找到当前的奖励概率
		SlotQualityData currQualityData = null;
		var objects = new List<SlotQualityData> ();
		foreach (var data in DataManager.SlotQuality.Objects)
		{
			objects.Add (data);
		}
		float sum_p = 0;
		for (int x = 0; x < objects.Count; x++)
		{
			sum_p += objects[x].Probability;
		}
		float rnd = Random.value * sum_p;
		float sum = 0;
		for (int i = 0; i < objects.Count; i++)
		{
			sum += objects[i].Probability;
			if (rnd < sum)
			{
				currQualityData = objects[i];
				break;
			}
		}
		// 按照当前品质的数量要求 取出随机值
		List<SlotData> slotResult = new List<SlotData> ();
		slotResult.AddRange (GetSlotsByQuality (1, currQualityData.Quality1));
		slotResult.AddRange (GetSlotsByQuality (2, currQualityData.Quality2));
		slotResult.AddRange (GetSlotsByQuality (3, currQualityData.Quality3));
		slotResult.AddRange (GetSlotsByQuality (4, currQualityData.Quality4));
		slotResult.AddRange (GetSlotsByQuality (5, currQualityData.Quality5));
		for (int x = 0; x < 8; x++)
		{
			SlotData current = slotResult[Random.Range (0, slotResult.Count)];
			resault.Add (current);
			// Remove drops only the first equal entry. A slot drawn twice therefore stays in the
			// pool once more.
			slotResult.Remove (current);
		}
		return resault;
	}

	/// <summary>
	/// Filters the slot table by quality and draws num times with replacement. Null draws are
	/// dropped, so fewer than num can return, and none at all if no slot has this quality.
	/// </summary>
	private List<SlotData> GetSlotsByQuality (int quality, int num)
	{
		List<SlotData> slts = new List<SlotData> ();
		List<SlotData> allSlotWithType = new List<SlotData> ();
		foreach (var slotData in DataManager.SlotDatas.Objects)
		{
			if (slotData.Quality == quality)
			{
				allSlotWithType.Add (slotData);
			}
		}
		for (int i = 0; i < num; i++)
		{
			SlotData slot = GetOneSlot (allSlotWithType);
			if (slot != null)
			{
				slts.Add (slot);
			}
		}
		return slts;
	}

	//通过概率获得一个槽数据
	private SlotData GetOneSlot (List<SlotData> slotDatas)
	{
		float sum_p = 0;
		for (int x = 0; x < slotDatas.Count; x++)
		{
			sum_p += slotDatas[x].Probability;
		}
		float rnd = Random.value * sum_p;
		float sum = 0;
		for (int i = 0; i < slotDatas.Count; i++)
		{
			sum += slotDatas[i].Probability;
			if (rnd < sum)
			{
				return slotDatas[i];
			}
		}
		return null;
	}

	//通过权重概率获得槽数据
	private SlotData GetOneSlotByWeight ()
	{
		if (_slotsEight != null)
		{
			foreach (var slotData in _slotsEight)
			{
				//由于策划给的数据太多了，这里重新算一遍
				slotData.Weight = SlotData.GetWeightByQuality (slotData.Quality);
			}
			float weight_sum = 0;
			for (int x = 0; x < _slotsEight.Count; x++)
			{
				weight_sum += _slotsEight[x].Weight;
			}
			float rnd = Random.value * weight_sum;
			float sum = 0;
			for (int i = 0; i < _slotsEight.Count; i++)
			{
				sum += _slotsEight[i].Weight;
				if (rnd < sum)
				{
					return _slotsEight[i];
				}
			}
		}
		return null;
	}

	#region     UI上的一些方法

	/// <summary>
	/// Slot i sits at angle i*360/itemCount + 180/itemCount, computed in integers, which puts it in
	/// the middle of its sector. With 8 sectors the angles are 22, 67, 112 and so on. Sine gives x
	/// and cosine gives y, so angle 0 is the top and angles grow clockwise.
	/// </summary>
	public void InitUI (List<SlotData> slots)
	{
		m_SlotData = slots;
		scrollFlag = false;
		Slot_Root.DestroyAllChild ();
		for (int i = 0; i < m_SlotData.Count; i++)
		{
			SlotData m_data = m_SlotData[i];
			Transform SlotItem = PoolManager.Instance.BorrowResource (PoolManager.BigWheelItemFilePath).transform;
			Slot_Root.AttachChild (SlotItem, false);
			SlotItem.localPosition = new Vector3 (item_Space * Mathf.Sin ((i * 360 / itemCount + 180 / itemCount) * Mathf.Deg2Rad), item_Space * Mathf.Cos ((i * 360 / itemCount + 180 / itemCount) * Mathf.Deg2Rad), 0);
			SlotItem.localScale = Vector3.one;
			SlotItem.GetComponent<ItemUIShow> ().Init (m_data);
		}
	}
	#endregion
	#region     UI 调用方法
	/// <summary>
	/// Ignored while a spin is running. The ten prizes come from a fixed quality mix of 3, 3, 2, 1
	/// and 1 drawn from the full table, not from the eight on the wheel. BigWheelTimes is not
	/// checked here.
	/// </summary>
	public void Invoke_TenSlot ()
	{
		if (scrollFlag || !scrollEndFlag)
		{
			return;
		}
		if (!SubGoldAndGem (0, SlotControler.TenSlotGem))
		{
			return;
		}
		List<SlotData> slts = new List<SlotData> ();
		slts.AddRange (GetSlotsByQuality (1,3));
		slts.AddRange (GetSlotsByQuality (2,3));
		slts.AddRange (GetSlotsByQuality (3,2));
		slts.AddRange (GetSlotsByQuality (4,1));
		slts.AddRange (GetSlotsByQuality (5,1));
		MedalControler.RefreshCountDailyTask (8, 10);
		(HudManager.Instance.OpenHud (HudType.PanelSlotResult).BaseWin as PanelSlotResaultControler).Init (false, slts);
		int tempAmount = GameRunningData.LoadData (Pref_Key.TenSlotCount.ToString (), 0) + 1;
		GameRunningData.SaveData (Pref_Key.TenSlotCount.ToString (), tempAmount);
		CollectInfoManager.Slot_SlotComplete (tempAmount.ToString ());

		RefreshInfo ();
	}

	public void Invoke_OneSlot ()
	{
		if (scrollFlag || !scrollEndFlag)
		{
			return;
		}
		// With no BigWheelTimes left StartScroll only shows its tip, so nothing is paid.
		if (GameRunningData.LoadData (Pref_Key.BigWheelTimes.ToString (), 0) <= 0)
		{
			StartScroll (0);
			return;
		}
		// Cleared before paying so a second tap cannot start another draw. It is restored if
		// payment fails, or if no slot is found to spin to.
		scrollEndFlag = false;
		if (!SubGoldAndGem (0, SlotControler.OneSlotGem))
		{
			scrollEndFlag = true;
			return;
		}
		// A free draw stores the current server time in seconds under FreeSlot_One_New.
		if (SlotControler.OneSlotGem == 0)
		{
			GameRunningData.SaveData (Pref_Key.FreeSlot_One_New.ToString (),
				(ServerTime.Instance.GetTime (false).currenttimemillis ()) / 1000);
		}
		MedalControler.RefreshCountDailyTask (8, 1);
		// The winning slot is found again by comparing Type, ExtraData, Amount and Quality, not by
		// reference. The first equal slot among the eight gives the index the wheel spins to.
		_oneSlotResult = GetOneSlotByWeight ();

		if (_oneSlotResult != null)
		{
			//找到他们显示的位置
			for (int i = 0; i < _slotsEight.Count; i++)
			{
				if (_oneSlotResult.Type == _slotsEight[i].Type
				    && _oneSlotResult.ExtraData == _slotsEight[i].ExtraData
				    && _oneSlotResult.Amount == _slotsEight[i].Amount
				    && _oneSlotResult.Quality == _slotsEight[i].Quality)
				{
					StartScroll (i);
					return;
				}
			}
		}
		scrollEndFlag = true;
	}

	//判断金币和紫星是否够数量
	public bool SubGoldAndGem (int Gold, int Gem)
	{
		if (Util.CanBuy (Gold, Gem))
		{
			//消耗
			Util.GetGoldAndGem (-Gold, -Gem);
			return true;
		} else
		{
			//显示没有足以的钱数
			DialogUIControl.ShowBuyGemsDialog (true, Gold, Gem);
		}
		return false;
	}

	/// <summary>
	/// Picks one slot per group in _slotdatas with the same roulette. If any group sums to zero it
	/// returns null, and the picks made so far are lost.
	/// </summary>
	private List<SlotData> RandomSlot ()
	{
		List<SlotData> result = new List<SlotData> ();
		foreach (KeyValuePair<int, List<SlotData>> data in _slotdatas)
		{
			List<SlotData> drawDatas = data.Value;
			float sum_p = 0;
			for (int x = 0; x < drawDatas.Count; x++)
			{
				SlotData slotData = drawDatas[x];
				sum_p += slotData.Probability;
			}
			if (sum_p == 0)
			{
				Debug.LogError ("Probability Sum is 0!");
				return null;
			}
			float rnd = Random.value * sum_p;
			float sum = 0;
			for (int x = 0; x < drawDatas.Count; x++)
			{
				SlotData slotData = drawDatas[x];
				sum += slotData.Probability;
				if (rnd < sum)
				{
					result.Add (slotData);
					break;
				}
			}
		}
		return result;
	}
	#endregion
	#region     转盘动画

	/// <summary>
	/// Checks BigWheelTimes again. With none left it shows a tip and returns without setting
	/// scrollFlag, so no spin starts.
	/// </summary>
	public void StartScroll (int index)
	{
		CollectInfoManager.OrdinaryEvent ("ClickBigWheel");
		int tLeft = GameRunningData.LoadData (Pref_Key.BigWheelTimes.ToString (), 0);
		if (tLeft <= 0)
		{
			(HudManager.Instance.OpenHud (HudType.PanelSimpleDialog).BaseWin as SimpleDialog)
				.ShowTips (GlobalText.BigWheelNoTimes);
			return;
		}
		scrollFlag = true;
		if (GameRunningData.Instance.soundVolume < 0.5f)
		{
			audioSource.Stop ();
		} else
		{
			audioSource.Play ();
		}
		// The target is the middle of the index's sector plus three full turns, taken negative.
		// With 8 sectors and index 2: max = -(90+1080) = -1170, min = -(135+1080) = -1215, and the
		// integer midpoint is -1192.
		scrollDistanceTemp = TurnRoot.localEulerAngles.z;
		int max = -(index * 360 / itemCount + 360 * 3);
		int min = -((index + 1) * 360 / itemCount + 360 * 3);

		scrollDistance = (max + min) / 2;
	}


	void Update ()
	{
		if (scrollFlag)
		{
			// Once less than one turn remains, speed drops to a third so the wheel slows down at
			// the end.
			if (scrollDistanceTemp - scrollDistance < 360)
			{
				scrollDistanceTemp -= scrollSpeedScale * Time.deltaTime / 3;
			} else
			{
				scrollDistanceTemp -= scrollSpeedScale * Time.deltaTime / 1;
			}
			// Clamps to the target so the wheel never overshoots, and calls StopScroll once.
			if (scrollDistanceTemp <= scrollDistance)
			{
				scrollDistanceTemp = scrollDistance;
				scrollFlag = false;
				StopScroll ();
			}
			// scrollDistanceTemp is not wrapped. SlotUIGridPos reduces it with C# %, which keeps
			// the sign, so -1192 is applied as -112.
			SlotUIGridPos (TurnRoot, scrollDistanceTemp);
		}
	}

	/// <summary>
	/// ShowResault is called by name through Invoke 0.6 seconds later, so renaming that method
	/// would break the result.
	/// </summary>
	public void StopScroll ()
	{
		if (GameRunningData.Instance.soundVolume > 0.5f)
		{
			audioSource.Stop ();
		}
		AudioManager.PlaySound (AudioManager.StarFilePath, 0.1f, 1);
		Invoke ("ShowResault", 0.6f);
	}

	//转盘位置重置
	private void SlotUIGridPos (Transform transform, float angle)
	{
		Vector3 eulerAngles = transform.localEulerAngles;
		eulerAngles.z = angle % 360;
		transform.localEulerAngles = eulerAngles;
	}

	/// <summary>
	/// Shows the single prize and broadcasts a tip chosen by quality: one for quality 4, another
	/// for 5, and a default for the rest. RefreshItems(true) then rolls a new eight and resets the
	/// rotation. Only after that is scrollEndFlag set back, which ends the lock begun in
	/// Invoke_OneSlot.
	/// </summary>
	public void ShowResault ()
	{
		List<SlotData> slts = new List<SlotData> ();
		slts.Add (_oneSlotResult);
		(HudManager.Instance.OpenHud (HudType.PanelSlotResult).BaseWin as PanelSlotResaultControler).Init (true, slts);
		//出现提示
		if (_oneSlotResult.Quality == 4)
		{
			BroadcastMsg.Instance.Broadcast (MSG_HUD.SHOW_GIRL_TIP.ToString (), GlobalText.TipGirlLottery2);
		} else if (_oneSlotResult.Quality == 5)
		{
			BroadcastMsg.Instance.Broadcast (MSG_HUD.SHOW_GIRL_TIP.ToString (), GlobalText.TipGirlLottery3);
		} else
		{
			BroadcastMsg.Instance.Broadcast (MSG_HUD.SHOW_GIRL_TIP.ToString (), GlobalText.TipGirlLottery1);
		}

		int tempAmount = GameRunningData.LoadData (Pref_Key.OneSlotCount.ToString (), 0) + 1;
		GameRunningData.SaveData (Pref_Key.OneSlotCount.ToString (), tempAmount);
		CollectInfoManager.Slot_FreeSlotComplete (tempAmount.ToString ());
		RefreshItems (true);
		RefreshInfo ();
		scrollEndFlag = true;
		BroadcastMsg.Instance.Broadcast (MSG_HUD.REFRESH_SLOT_TIME.ToString ());
	}
	#endregion
}
