/*
 * Feeds JsonUtil's parsers server-style replies, a status digit and a bar before the JSON body,
 * and checks which entries are kept or dropped. Unlike the other test classes, it needs no scene.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JsonUtilTests
{
	[Fact]
	public void ParsesMailsActivitiesAwardsAndErrorCode ()
	{
		var mails = JsonUtil.GetMailBean ("0|{\"mail\":[{\"ID\":\"7\",\"SEND_ID\":\"s\",\"RECEIVE_ID\":\"r\",\"TITLE\":\"t\",\"CONTENT\":\"c\",\"SEND_TIME\":\"2026-12-01 10:00:00\",\"ATTACHMENT\":\"1:0:50;2:3:1;\"},"
			+ "{\"ID\":\"8\",\"SEND_ID\":\"s\",\"RECEIVE_ID\":\"r\",\"TITLE\":\"t\",\"CONTENT\":\"c\",\"SEND_TIME\":\"2026-12-02 10:00:00\",\"ATTACHMENT\":\"\"},{\"ID\":\"x\"}]}");
		// The third mail, which has only a non-numeric ID, is dropped.
		Assert.Equal (2, mails.Count);
		Assert.Equal (7, mails[0].EmailID);
		// Each semicolon-separated attachment triple becomes Type, ExtraData and Amount; an empty
		// attachment leaves MultipleItem null.
		Assert.Equal (new[] { 1, 0, 50, 2, 3, 1 }, mails[0].MultipleItem.SelectMany (m => new[] { m.Type, m.ExtraData, m.Amount }));
		Assert.Null (mails[1].MultipleItem);

		var activities = JsonUtil.GetActiveCenterData (System.IO.File.ReadAllText ("../../../../stubs/server/activity"));
		Assert.Equal (new[] { 1, 2, 3 }, activities.Select (a => a.Id));
		Assert.Null (activities[0].SpriteUrl);
		Assert.Equal ("Activity/Wheel", activities[0].SpriteName);
		Assert.StartsWith ("http://", activities[1].SpriteUrl);

		var awards = JsonUtil.GetSlotData ("0|{\"pk_award\":[{\"tt\":\"Ag\",\"as\":[{\"id\":9,\"content\":\"1:0:1\",\"name\":\"n\",\"num\":1}]},"
			+ "{\"tt\":\"Cu\",\"as\":[{\"id\":1,\"content\":\"6:2001:1\",\"name\":\"剑\",\"num\":4}]}]}");
		// Only the award from the second group survives: its content fills Type, ExtraData and
		// Amount, and num becomes LeftNum.
		Assert.Single (awards);
		Assert.Equal (new object[] { 1, 6, 2001, 1, "剑", 4, 1f }, new object[] { awards[0].Id, awards[0].Type, awards[0].ExtraData, awards[0].Amount, awards[0].Name, awards[0].LeftNum, awards[0].Probability });

		var map = JsonUtil.getAwardMap ("0|1:0:100;;2:0;3:10010:5;");
		// The empty entry and the two-field 2:0 entry are skipped.
		Assert.Equal (new[] { 1, 3 }, map.Select (m => m.Type));
		Assert.Equal (5, map[1].Amount);

		Assert.Equal (1004, JsonUtil.GetErrorCode ("1|{\"errcode\":1004}"));
		Assert.Equal (0, JsonUtil.GetErrorCode ("0|{}"));
	}

	/// <summary>
	/// Season reply template, where AWARD is replaced either by nothing or by an extra award entry.
	/// </summary>
	const string Season = "{\"rank_info\":{\"season_id\":3,\"start_time\":\"2026-12-01\",\"end_time\":\"2026-12-31\"},"
		+ "\"award_info\":[{\"rank\":1,\"award\":\"2:0:500\"},{\"rank\":2,\"award\":\"2:0:200\"}AWARD],"
		+ "\"rank_list\":[{\"rank\":1,\"u_id\":\"a\",\"name\":\"A\",\"score\":90},{\"rank\":3,\"u_id\":\"b\",\"name\":\"B\",\"score\":50}],"
		+ "\"u_rank\":{\"rank\":2,\"u_id\":\"me\",\"name\":\"Me\",\"score\":70}}";

	[Fact]
	public void ParsesSeasonsAndNullsOneWithADuplicateRank ()
	{
		var season = JsonUtil.getSeasonInfo ("0|{\"cur_rank\":" + Season.Replace ("AWARD", "") + "}");
		Assert.Equal (3, season.SeasonID);
		Assert.Equal (2, season.RankAwardItems.Count);
		// A rank with an award entry gets its content; rank 3 has none and gets null, and myRank
		// at rank 2 gets 2:0:200.
		Assert.Equal (new[] { "2:0:500", null }, season.Ranklist.Select (r => r._awardContent));
		Assert.Equal ("b", season.Ranklist[1].UID);
		Assert.Equal (new object[] { 2, "me", 70, "2:0:200" }, new object[] { season.myRank._id, season.myRank.UID, season.myRank._score, season.myRank._awardContent });

		var last = JsonUtil.getLastSeasonInfo ("0|{\"pre_rank\":" + Season.Replace ("AWARD", "") + "}");
		Assert.Equal (50, last.Ranklist[1]._score);

		// A second award for rank 1 makes the whole season null.
		Assert.Null (JsonUtil.getSeasonInfo ("0|{\"cur_rank\":" + Season.Replace ("AWARD", ",{\"rank\":1,\"award\":\"x\"}") + "}"));
	}
}
