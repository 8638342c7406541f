using UnityEngine;

/// <summary>The main UI; its title shows the open window's name.</summary>
public class GameUIControler : MonoBehaviour
{
	private static GameUIControler instance;
	public UILabel title;

	void Awake ()
	{
		instance = this;
	}

	public static void SetTitle (string text)
	{
		instance.title.text = text;
	}
}
