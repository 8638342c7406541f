using UnityEngine;

/// <summary>
/// A window opened by HudManager. CloseOwn closes it.
/// </summary>
public class BaseWin : MonoBehaviour
{
	public virtual void OnEnable ()
	{
	}

	public virtual void OnDisable ()
	{
	}

	public virtual void CloseOwn ()
	{
		HudManager.Instance.CloseHud (this);
	}
}
