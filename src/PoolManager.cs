/*
 * Keeps one stack of deactivated objects per resource path. BorrowResource pops and reactivates
 * one when that path's stack holds any; otherwise it instantiates the prefab loaded from the path
 * and gives the copy the prefab's own name, replacing Instantiate's "(Clone)" name. ReturnResource
 * deactivates the object and pushes it, creating the stack on the path's first return.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lends objects made from the prefabs under their paths; a returned object is lent again.
/// </summary>
public class PoolManager
{
	public const string ActivityScrollViewFilePath = "Prefabs/UI/ActivityItem";
	public const string Activity2ScrollViewFilePath = "Prefabs/UI/ActivityFeedback";
	public const string BigWheelItemFilePath = "Prefabs/UI/BigWheelItem";
	public const string GETAnimFilePath = "Prefabs/UI/GETAnim";
	public const string WarningFilePath = "Prefabs/UI/Warning";

	public static PoolManager Instance = new PoolManager ();
	private Dictionary<string, Stack<GameObject>> returned = new Dictionary<string, Stack<GameObject>> ();

	public GameObject BorrowResource (string path)
	{
		Stack<GameObject> pool;
		// The stack lends the last object returned first. A path with no stack, or an empty one,
		// gets a new copy.
		if (returned.TryGetValue (path, out pool) && pool.Count > 0)
		{
			GameObject go = pool.Pop ();
			go.SetActive (true);
			return go;
		}
		GameObject prefab = Resources.Load<GameObject> (path);
		GameObject made = Object.Instantiate (prefab);
		made.name = prefab.name;
		return made;
	}

	public void ReturnResource (string path, GameObject go)
	{
		go.SetActive (false);
		if (!returned.ContainsKey (path))
		{
			returned[path] = new Stack<GameObject> ();
		}
		returned[path].Push (go);
	}
}
