using System;
using System.Net.Http;
using LitJson;

/// <summary>
/// Asks the game server: a GET of BaseUrl + action. A reply is "code|json"; success caches it and
/// hands it on, and an error hands its message to fail.
/// </summary>
public class ServerLogic
{
	public static ServerLogic Instance = new ServerLogic ();
	// The server's base address is a setting; the host sets it from GAME_SERVER.
	public static string BaseUrl = "http://127.0.0.1:8642/";
	private static HttpClient client = new HttpClient ();

	public string serviceActiveData;
	public string serviceBigWheelData;

	public void GetActivityCenterInfo (Action<string> success, Action<string> fail, bool showLoading)
	{
		Get ("activity", reply =>
		{
			serviceActiveData = reply;
			success (reply);
		}, fail);
	}

	public void GetPKInfo (Action<string> success, Action<string> fail, bool showLoading)
	{
		Get ("pk", reply =>
		{
			serviceBigWheelData = reply;
			success (reply);
		}, fail);
	}

	/// <summary>Registers the player; the user id that the server gives is kept in GameRunningData.</summary>
	public void Regist (Action success, Action<string> fail)
	{
		Get ("regist", reply =>
		{
			GameRunningData.Instance.UserId = JsonMapper.ToObject (reply.Split ('|') [1]) ["u_id"].ToString ();
			success ();
		}, fail);
	}

	private void Get (string action, Action<string> success, Action<string> fail)
	{
		string reply;
		try
		{
			reply = client.GetStringAsync (BaseUrl + action).Result;
		} catch (Exception e)
		{
			fail ((e.InnerException ?? e).Message);
			return;
		}
		if (JsonUtil.GetErrorCode (reply) != 0)
		{
			fail (reply);
			return;
		}
		success (reply);
	}
}

public class ServerTime
{
	public static readonly ServerTime Instance = new ServerTime ();

	/// <summary>The time now; the local clock stands for the server's.</summary>
	public ServerTime GetTime (bool fromServer)
	{
		return this;
	}

	public long currenttimemillis ()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
	}
}
