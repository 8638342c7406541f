using UnityEngine;

public static class TransformExtension
{
	/// <summary>Makes child a child of parent; reset puts it at the parent's origin, unscaled and unturned.</summary>
	public static void AttachChild (this Transform parent, Transform child, bool reset = true)
	{
		child.parent = parent;
		if (reset)
		{
			child.localPosition = Vector3.zero;
			child.localScale = Vector3.one;
			child.localRotation = Quaternion.identity;
		}
	}

	/// <summary>Turns on the child of that name and the others off; returns the child turned on.</summary>
	public static Transform SetChildActive (this Transform parent, string name)
	{
		Transform found = null;
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild (i);
			child.gameObject.SetActive (child.name == name);
			if (child.name == name)
			{
				found = child;
			}
		}
		return found;
	}

	public static void DestroyAllChild (this Transform parent)
	{
		while (parent.childCount > 0)
		{
			Object.Destroy (parent.GetChild (0).gameObject);
		}
	}

	public static void DestroyChild (this Transform parent, string name)
	{
		Transform child;
		while ((child = parent.Find (name)) != null)
		{
			Object.Destroy (child.gameObject);
		}
	}
}
