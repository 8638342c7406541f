/*
 * A window whose tips label shows the text passed to ShowTips.
 */
using UnityEngine;

public class SimpleDialog : BaseWin
{
	public UILabel tips;

	public void ShowTips (string text)
	{
		tips.text = text;
	}
}
