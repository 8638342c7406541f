using UnityEngine;

/// <summary>
/// A window that needs the player's server user id. Without one it registers first, and
/// RegistSuccess follows when that succeeds.
/// </summary>
public class ServerBaseWin : BaseWin
{
	public override void OnEnable ()
	{
		base.OnEnable ();
		InitUserData ();
	}

	public virtual bool InitUserData ()
	{
		if (!string.IsNullOrEmpty (GameRunningData.Instance.UserId))
		{
			return true;
		}
		ServerLogic.Instance.Regist (RegistSuccess, Debug.LogError);
		return false;
	}

	public virtual void RegistSuccess ()
	{
	}
}
