/*
 * Adds visual feedback to a pressed input button and refuses presses while a linked RollButton is
 * cooling down.
 */
using UnityEngine;

public class FireButton : InputAxisButton
{
    public Sprite PressSprite;
    public Sprite ReleaseSprite;

    public RollButton rollButton;

    private float scaleCorrection = 0.85f;

    public override void Press()
    {
        // With no rollButton assigned, presses are never blocked.
        if ((rollButton != null) && (!rollButton.IsCanRoll()))
        {
            return;
        }
        base.Press();

        if (PressSprite != null)
        {
            GetComponent<UI2DSprite>().nextSprite = PressSprite; // 替换按键精灵
        }
        else
        {
            transform.localScale = Vector3.one * scaleCorrection; //收缩1 - scaleCorrection
        }
    }

    public override void Release()
    {
        base.Release();

        // Restores the release sprite or the full scale, matching whichever feedback Press used.
        if (PressSprite != null)
        {
            GetComponent<UI2DSprite>().nextSprite = ReleaseSprite;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }
}
