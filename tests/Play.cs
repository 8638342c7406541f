/*
 * Test helpers that rebuild the scene, run command lines in order, and read components, activity
 * and prefs from scene paths.
 */
using System.Collections.Generic;
using Broadcast;
using UnityEngine;

/// <summary>Runs host commands on the host's scene and keeps the girl tips shown.</summary>
public static class Play
{
	public static readonly List<string> Tips = new List<string> ();

	/// <summary>
	/// This subscribes once per process; NewScene clears the list, so each test sees only its own
	/// tips.
	/// </summary>
	static Play ()
	{
		BroadcastMsg.Instance.AddListener<string> (MSG_HUD.SHOW_GIRL_TIP.ToString (), Tips.Add);
	}

	public static void NewScene ()
	{
		Tips.Clear ();
		Scene.Build ();
	}

	public static void Run (params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Run (line);
		}
	}

	public static T Get<T> (string path)
	{
		return Scene.Find (path).GetComponent<T> ();
	}

	public static bool On (string path)
	{
		return Scene.Find (path).activeSelf;
	}

	public static long Pref (string key)
	{
		return GameRunningData.LoadData (key, 0L);
	}
}
