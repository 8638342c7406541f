/*
 * Routes named messages to listeners, and callers use MSG_HUD names as keys through ToString. All
 * listeners for one name are combined into a single multicast delegate. A broadcast casts that
 * delegate to Action or Action<T> and calls it only when the stored type matches exactly;
 * otherwise, or when nothing is registered, it does nothing.
 */
using System;
using System.Collections.Generic;

namespace Broadcast
{
	public enum MSG_HUD
	{
		WEBVIEW_CALLBACK,
		ADD_COMBO,
		SHOW_GIRL_TIP,
		SHOW_DAMAGEEFFECT,
		REFRESH_SLOT_TIME,
	}

	/// <summary>
	/// Listeners are kept per message name; a broadcast reaches every listener of that name.
	/// </summary>
	public class BroadcastMsg
	{
		public static readonly BroadcastMsg Instance = new BroadcastMsg ();
		private Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate> ();

		public void AddListener (string msg, Action listener)
		{
			Add (msg, listener);
		}

		public void AddListener<T> (string msg, Action<T> listener)
		{
			Add (msg, listener);
		}

		public void ReleaseListener (string msg, Action listener)
		{
			Release (msg, listener);
		}

		public void ReleaseListener<T> (string msg, Action<T> listener)
		{
			Release (msg, listener);
		}

		public void Broadcast (string msg)
		{
			var listener = Find (msg) as Action;
			if (listener != null)
			{
				listener ();
			}
		}

		public void Broadcast<T> (string msg, T arg)
		{
			var listener = Find (msg) as Action<T>;
			if (listener != null)
			{
				listener (arg);
			}
		}

		private void Add (string msg, Delegate listener)
		{
			// Delegate.Combine accepts only delegates of one type, so every listener of a name
			// must share a signature.
			listeners[msg] = Delegate.Combine (Find (msg), listener);
		}

		private void Release (string msg, Delegate listener)
		{
			// Removing the last listener stores null under the name, so later broadcasts find
			// nothing.
			listeners[msg] = Delegate.Remove (Find (msg), listener);
		}

		private Delegate Find (string msg)
		{
			Delegate listener;
			listeners.TryGetValue (msg, out listener);
			return listener;
		}
	}
}
