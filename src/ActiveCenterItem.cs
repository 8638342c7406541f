using UnityEngine;

/// <summary>One activity page of the activity center.</summary>
public class ActiveCenterItem : MonoBehaviour
{
	public UI2DSprite picture;

	/// <summary>Shows the activity's picture: the one at pic_url when given, else the earlier one.</summary>
	public void InitData (ActiveCenterBean bean)
	{
		picture.sprite2D = Resources.Load<Sprite> (bean.SpriteUrl ?? bean.SpriteName);
	}

	public void ScrallToThis ()
	{
		transform.parent.GetComponent<UICenterOnChild> ().CenterOn (transform);
	}
}
