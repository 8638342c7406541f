// Stand-in for the NGUI interface library: only the members that src/ calls. Nothing is drawn; the
// widgets keep their values, tweens jump to their ends, and UICenterOnChild centres at once.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color gradientTop, gradientBottom;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
	public float fillAmount = 1;
	public int depth;
	public Sprite nextSprite { get { return sprite2D; } set { sprite2D = value; } }
}

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public void ResetToBeginning () { transform.localScale = from; }
	public void PlayForward () { transform.localScale = to; }
}

public class UICenterOnChild : MonoBehaviour
{
	public Action<GameObject> onCenter;
	public float springStrength = 8;

	// As NGUI does on start: centres the child nearest the centre.
	void Start ()
	{
		Transform nearest = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild (i);
			if (nearest == null || (child.localPosition + transform.localPosition).magnitude < (nearest.localPosition + transform.localPosition).magnitude)
			{
				nearest = child;
			}
		}
		if (nearest != null)
		{
			CenterOn (nearest);
		}
	}

	public void CenterOn (Transform target)
	{
		transform.localPosition = -target.localPosition;
		if (onCenter != null)
		{
			onCenter (target.gameObject);
		}
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch;
}

public static class RealTime
{
	public static float deltaTime { get; internal set; }
}

public static class NGUITools
{
	public static T AddMissingComponent<T> (this GameObject go) where T : Component
	{
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}
}
