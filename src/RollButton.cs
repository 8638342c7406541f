/*
 * Cooldown display for the roll button. StartRoll sets a cooldown, Update counts it down in scaled
 * game time, and the mask fill and percentage label follow it. IsCanRoll reports when it reaches
 * 0, which FireButton checks before accepting a press.
 */
using UnityEngine;

public class RollButton : MonoBehaviour
{
    public Sprite roll;
    public Sprite sprint;

    public UI2DSprite rollButtonMask;
    public UILabel percent; //按钮百分比

    /// <summary>
    /// Total cooldown length; CoolDownTemp holds the time still remaining.
    /// </summary>
    private float CoolDown;
    public float CoolDownTemp;

    /// <summary>
    /// The button starts ready, with no mask and no label.
    /// </summary>
    void Awake()
    {
        rollButtonMask.fillAmount = 0;
        CoolDownTemp = 0;
        SetPercent();
    }

    public void ChangeToSprintButton(bool isSprint)
    {
        if (isSprint)
        {
            GetComponent<UI2DSprite>().sprite2D = sprint;
        }
        else
        {
            GetComponent<UI2DSprite>().sprite2D = roll;
        }
    }

    /// <summary>
    /// Starts a full cooldown; the mask is filled by the next Update, not here. A cooldown of 0 or
    /// less leaves the button ready.
    /// </summary>
    public void StartRoll(float rollCD)
    {
        CoolDown = rollCD;
        CoolDownTemp = CoolDown;
        if (rollCD <= 0)
        {
            rollButtonMask.fillAmount = 0;
            SetPercent();
            return;
        }
        SetPercent();
    }

    /// <summary>
    /// Resumes a cooldown already under way, for example 1 s left out of 4.
    /// </summary>
    public void StartRoll(float leftCD, float allCD)
    {
        CoolDown = allCD;
        CoolDownTemp = leftCD;
        if (CoolDownTemp <= 0)
        {
            rollButtonMask.fillAmount = 0;
            SetPercent();
            return;
        }
        SetPercent();
    }

    public bool IsCanRoll()
    {
        return CoolDownTemp <= 0;
    }

    void Update()
    {
        if (CoolDownTemp > 0)
        {
            CoolDownTemp -= Time.deltaTime;
            if (CoolDownTemp <= 0)
            {
                CoolDownTemp = 0;
            }
            // Fill runs from 1 down to 0; 1 s left of 4 gives 0.25.
            rollButtonMask.fillAmount = CoolDownTemp / CoolDown;
            SetPercent();
        }
    }

    private void SetPercent()
    {
        if (percent == null)
        {
            return;
        }
        if (CoolDownTemp <= 0)
        {
            percent.gameObject.SetActive(false);
        }
        else
        {
            percent.gameObject.SetActive(true);
            // Shows the elapsed share, truncated: 2.7 s left of 4 gives (1 - 0.675) * 100 = 32.5,
            // shown as 32%.
            percent.text = (int)((1 - CoolDownTemp / CoolDown) * 100) + "%";
        }
    }
}
