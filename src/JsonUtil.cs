/*
 * Static parsers that turn server response strings into game objects. Each input is split on '|'
 * and only the second part is parsed: as JSON through LitJson, or in getAwardMap as a ';' list.
 * Most methods catch every exception and return whatever was built before the failure.
 * getSeasonInfo returns null instead, and GetErrorCode returns 0. getSeasonInfo builds a
 * rank-to-award map and passes JSON subtrees to UpdateCurRankLst and GetMyRank, which accept
 * either a raw string or a ready subtree.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class JsonUtil
{
	#region     邮件

	/// <summary>
	/// Reads the "mail" array. A bad field in the middle of the list silently drops that mail and
	/// all later ones, while earlier mails are kept.
	/// </summary>
	public static List<MailBean> GetMailBean (string _mailJson)
	{
		List<MailBean> _mailBeans = new List<MailBean> ();

		try
		{
			JsonData temp = JsonMapper.ToObject (_mailJson.Split ('|') [1]) ["mail"];
			for (int x = 0; x < temp.Count; x++)
			{
				JsonData eventTemp = temp[x];
				MailBean _mail = new MailBean ();
				_mail.EmailID = int.Parse (eventTemp["ID"].ToString ());
				_mail.SendID = eventTemp["SEND_ID"].ToString ();
				_mail.ReceiveID = eventTemp["RECEIVE_ID"].ToString ();
				_mail.Title = eventTemp["TITLE"].ToString ();
				_mail.Content = eventTemp["CONTENT"].ToString ();
				_mail.SendTime = DateTime.Parse (eventTemp["SEND_TIME"].ToString ());
				if (!String.IsNullOrEmpty (eventTemp["ATTACHMENT"].ToString ()))
				{
					// ATTACHMENT holds "type:extra:amount" groups separated by ';'. "1:0:50;2:3:1"
					// gives two SlotData entries. An empty attachment gives a null MultipleItem.
					string[] _items = Util.GetStringArrayFromString (eventTemp["ATTACHMENT"].ToString (), ';');
					SlotData[] datas = new SlotData[_items.Length];
					for (int y = 0; y < _items.Length; y++)
					{
						SlotData data = new SlotData ();
						int[] _itemData = Util.GetIntArrayFromString (_items[y], ':');
						data.Type = _itemData[0];
						data.ExtraData = _itemData[1];
						data.Amount = _itemData[2];
						datas [y] = data;
					}
					_mail.MultipleItem = datas;
				} else
				{
					_mail.MultipleItem = null;
				}
				_mailBeans.Add (_mail);
			}
		} catch
		{
		}

		return _mailBeans;
	}

	#endregion

	#region     活动中心

	/// <summary>
	/// pic_url is optional and gives a null SpriteUrl when absent. Any parse error returns the
	/// activities read so far, which may be none.
	/// </summary>
	public static List<ActiveCenterBean> GetActiveCenterData (string _activityJson)
	{
		List<ActiveCenterBean> _activities = new List<ActiveCenterBean> ();
		try
		{
			JsonData jsonData = JsonMapper.ToObject (_activityJson.Split ('|') [1]);
			JsonData _activityList = jsonData ["activity_list"];
			for (int x = 0; x < _activityList.Count; x++)
			{
				JsonData temp = _activityList [x];
				ActiveCenterBean _activeData = new ActiveCenterBean ();
				_activeData.Id = int.Parse (temp ["id"].ToString ());
				_activeData.Url = temp ["url"].ToString ();
				_activeData.SpriteName = temp ["pic"].ToString ();
				if (temp.ContainsKey ("pic_url"))
				{
					_activeData.SpriteUrl = temp ["pic_url"].ToString ();
				} else
				{
					//先显示之前的图片
					_activeData.SpriteUrl = null;
				}
				_activeData.StartTime = DateTime.Parse (temp ["st"].ToString ());
				_activeData.EndTime = DateTime.Parse (temp ["et"].ToString ());
				_activities.Add (_activeData);
			}
		} catch
		{
		}

		return _activities;
	}

	#endregion

	#region     转盘

	/// <summary>
	/// Reads only the award groups whose "tt" is "Cu". Each "content" splits into type, extra and
	/// amount, and every award gets probability 1, so all are equally likely.
	/// </summary>
	public static List<SlotData> GetSlotData (string _pkJson)
	{
		List<SlotData> _awards = new List<SlotData> ();
		try
		{
			JsonData jsonData = JsonMapper.ToObject (_pkJson.Split ('|') [1]);
			JsonData _award = jsonData ["pk_award"];
			for (int x = 0; x < _award.Count; x++)
			{
				JsonData temp = _award [x];
				if (temp["tt"].ToString().Equals("Cu"))
				{
					JsonData _awardItems = temp["as"];
					for (int i = 0; i < _awardItems.Count; i++)
					{
						JsonData data = _awardItems[i];
						int[] content = Util.GetIntArrayFromString (data ["content"].ToString (), ':');
						SlotData _award_bean = new SlotData ();
						_award_bean.Id = int.Parse (data ["id"].ToString ());
						_award_bean.Type = content[0];
						_award_bean.ExtraData = content[1];
						_award_bean.Amount = content[2];
						_award_bean.Name = data ["name"].ToString ();
						_award_bean.LeftNum = int.Parse (data ["num"].ToString ());
						_award_bean.Probability = 1f;                  // 当前权重都为1
						_awards.Add (_award_bean);
					}
				}
			}
		} catch
		{
		}

		return _awards;
	}

	/// <summary>
	/// 转盘专用
	/// </summary>
	/// <param name="_jsonData"></param>
	/// <returns></returns>
	public static List<SlotData> getAwardMap (string _jsonData)
	{
		List<SlotData> retItems = new List<SlotData> ();
		try
		{
			var tempStr = _jsonData.Split ('|') [1];
			string[] strArr = tempStr.Split (';');
			for (int x = 0; x < strArr.Length; x++)
			{
				if (strArr[x].Equals (string.Empty))
				{
					continue;
				}
				var tarr = Util.GetIntArrayFromString (strArr [x], ':');
				if (tarr != null && tarr.Length == 3)
				{
					var tempData = new SlotData ();
					tempData.Type = tarr [0];
					tempData.ExtraData = tarr [1];
					tempData.Amount = tarr [2];
					retItems.Add (tempData);
				}
			}
		} catch (Exception e)
		{
			Debug.LogError (e.Message);
		}
		return retItems;
	}

	#endregion

	#region     排行榜

	/// <summary>
	/// 获取上期的排行
	/// </summary>
	/// <returns>The last season info.</returns>
	public static RankSeasonInfo getLastSeasonInfo (string _jsonData, JsonData _json = null) {
		return getSeasonInfo (string.Empty, JsonMapper.ToObject (_jsonData.Split ('|') [1]) ["pre_rank"]);
	}

	/// <summary>
	/// 获取赛季信息：赛季时间/赛季排名/玩家排名/奖励
	/// </summary>
	/// <returns>The season info.</returns>
	/// <param name="_jsonData">Json data.</param>
	public static RankSeasonInfo getSeasonInfo (string _jsonData, JsonData _json = null) {
		RankSeasonInfo ret = new RankSeasonInfo ();
		try {
			if (_json == null) {
				_json = JsonMapper.ToObject (_jsonData.Split('|')[1]) ["cur_rank"];
			}
			ret.SeasonID = int.Parse (_json ["rank_info"]["season_id"].ToString());
			ret.StartTime = DateTime.Parse (_json ["rank_info"]["start_time"].ToString());
			ret.EndTime = DateTime.Parse (_json ["rank_info"]["end_time"].ToString());

			Dictionary<int, RankAwardItem> rankAwardItems = new Dictionary<int, RankAwardItem> ();
			for (int i = 0; i < _json ["award_info"].Count; i++) {
				JsonData item = _json ["award_info"] [i];
				RankAwardItem rankAward = new RankAwardItem ();
				rankAward.Rank = int.Parse(item ["rank"].ToString ());
				rankAward.AwardContent = item ["award"].ToString();
				// Dictionary.Add throws on a repeated rank, which also turns the season into null.
				rankAwardItems.Add (rankAward.Rank, rankAward);
			}
			ret.RankAwardItems = rankAwardItems;

			// An empty string is passed alongside the subtree, so these methods use the subtree
			// and do not parse again.
			ret.Ranklist = UpdateCurRankLst (string.Empty, _json ["rank_list"], rankAwardItems);
			ret.myRank = GetMyRank (string.Empty, _json ["u_rank"], rankAwardItems);
		} catch (Exception e) {
			Debug.LogError (e.Message);
			ret = null;
		}
		return ret;
	}

	/// <summary>
	/// A player gets an award text only when the player's rank is a key in rankAwardItems. On error
	/// the list holds the entries parsed before it.
	/// </summary>
	public static List<RankBean> UpdateCurRankLst (string _rankJson, JsonData rank_list = null,
		Dictionary<int, RankAwardItem> rankAwardItems = null)
	{
		List<RankBean> curRankFriendLst = new List<RankBean> ();
		try
		{
			if (rank_list == null)
			{
				rank_list = JsonMapper.ToObject (_rankJson.Split ('|') [1]) ["rank_list"];
			}
			for (int x = 0; x < rank_list.Count; x++)
			{
				JsonData temp = rank_list [x];
				RankBean _rank = new RankBean ();
				_rank._id = int.Parse (temp ["rank"].ToString ());
				_rank.UID = temp ["u_id"].ToString ();
				_rank._name = temp ["name"].ToString ();
				_rank._score = int.Parse (temp ["score"].ToString ());
				RankAwardItem rankAwardItem;
				if (rankAwardItems != null && rankAwardItems.TryGetValue (_rank._id, out rankAwardItem))
				{
					_rank._awardContent = rankAwardItem.AwardContent;
				}
				curRankFriendLst.Add (_rank);
			}
		} catch (Exception ex)
		{
			Debug.LogError (ex.Message);
		}
		return curRankFriendLst;
	}

	/// <summary>
	/// Always returns an object. If parsing fails partway, the fields set before the failure keep
	/// their values and the rest stay at their defaults.
	/// </summary>
	public static RankBean GetMyRank (string _rankJson, JsonData oneItemInfo = null,
		Dictionary<int, RankAwardItem> rankAwardItems = null)
	{
		// 初始化
		RankBean myRank = new RankBean ();
		try {
			if (oneItemInfo == null) {
				oneItemInfo = JsonMapper.ToObject (_rankJson.Split ('|') [1]) ["u_rank"];
			}
			myRank._id = int.Parse (oneItemInfo ["rank"].ToString ());
			myRank.UID = oneItemInfo ["u_id"].ToString ();
			myRank._name = oneItemInfo ["name"].ToString ();
			myRank._score = int.Parse (oneItemInfo ["score"].ToString ());
			RankAwardItem rankAwardItem;
			if (rankAwardItems != null && rankAwardItems.TryGetValue (myRank._id, out rankAwardItem)) {
				myRank._awardContent = rankAwardItem.AwardContent;
			}
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
		return myRank;
	}

	#endregion

	#region     错误码

	/// <summary>
	/// Returns 0 when the JSON has no "errcode" or cannot be parsed, so 0 also covers failure.
	/// </summary>
	public static int GetErrorCode (string _param)
	{
		int _errorCode = 0;
		try
		{
			JsonData jsonData = JsonMapper.ToObject (_param.Split ('|') [1]);
			if (jsonData.ContainsKey ("errcode"))
			{
				_errorCode = int.Parse (jsonData ["errcode"].ToString ());
			}
		} catch (Exception e)
		{
			Debug.LogError (e.Message);
		}

		return _errorCode;
	}

	#endregion
}
