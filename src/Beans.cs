/*
 * Plain data records for mail, activity-center entries and ranking seasons, with no behaviour.
 * RankSeasonInfo gathers the ranking parts: award items keyed by an int, the list of RankBean
 * entries and a separate RankBean in myRank.
 */
using System;
using System.Collections.Generic;

public class MailBean
{
	public int EmailID;
	public string SendID;
	public string ReceiveID;
	public string Title;
	public string Content;
	public DateTime SendTime;
	public SlotData[] MultipleItem;
}

public class ActiveCenterBean
{
	public int Id;
	public string Url;
	public string SpriteName;
	public string SpriteUrl;
	public DateTime StartTime;
	public DateTime EndTime;
}

public class RankAwardItem
{
	public int Rank;
	public string AwardContent;
}

public class RankBean
{
	public int _id;
	public string UID;
	public string _name;
	public int _score;
	public string _awardContent;
}

public class RankSeasonInfo
{
	public int SeasonID;
	public DateTime StartTime;
	public DateTime EndTime;
	public Dictionary<int, RankAwardItem> RankAwardItems;
	public List<RankBean> Ranklist;
	public RankBean myRank;
}
