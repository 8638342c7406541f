/*
 * Shows the running hit combo on the HUD. Hits arrive as ADD_COMBO broadcasts, which AddCombo adds
 * to the static ComboCounter. From two hits on, ShowCombo updates the number, its colours and the
 * pop tweens, and milestone hits push a tip message. A count of 0 resets the counter and hides the
 * display, as does OnComboTweenFinish. The listener is added in OnEnable and released in
 * OnDisable, so a disabled HUD stops counting.
 */
using UnityEngine;
using Broadcast;

public class Combo : MonoBehaviour
{
    public GameObject Bg;
    public UILabel Number;
    public Transform LianJi;

    /// <summary>
    /// Static, so the count is shared by every Combo instance; Start and each reset set it back to
    /// 0.
    /// </summary>
    public static int ComboCounter = 0;

    void Start()
    {
        Bg.SetActive(false);
        ComboCounter = 0;
    }

    void OnEnable()
    {
        BroadcastMsg.Instance.AddListener<int>(MSG_HUD.ADD_COMBO.ToString(), AddCombo);
    }

    void OnDisable()
    {
        BroadcastMsg.Instance.ReleaseListener<int>(MSG_HUD.ADD_COMBO.ToString(), AddCombo);
    }

    public void OnComboTweenFinish()
    {
        Bg.SetActive(false);
        ComboCounter = 0;
    }

    void AddCombo(int count)
    {
        // Adding the 0 afterwards leaves the counter at 0, so the display stays hidden.
        if (count == 0) //连击中断
        {
            ClearCombo();
        }
        ComboCounter += count;

        // A single hit is counted but not shown.
        if (ComboCounter >= 2)
        {
            ShowCombo();
            // Tips fire only on the exact hit that reaches 20, 40 or 60, and only in levels with
            // Id above 0; a count larger than 1 that jumps past a milestone skips its tip.
            if (BattleScene.Instance != null && BattleScene.Instance.levelData.Id > 0)
            {
                if (ComboCounter == 20)
                {
                    BroadcastMsg.Instance.Broadcast<string>(MSG_HUD.SHOW_GIRL_TIP.ToString(),
                        GlobalText.TipCombo1[Random.Range(0, GlobalText.TipCombo1.Length)]);
                }
                else if (ComboCounter == 40)
                {
                    BroadcastMsg.Instance.Broadcast<string>(MSG_HUD.SHOW_GIRL_TIP.ToString(),
                        GlobalText.TipCombo2);
                }
                else if (ComboCounter == 60)
                {
                    BroadcastMsg.Instance.Broadcast<string>(MSG_HUD.SHOW_GIRL_TIP.ToString(),
                        GlobalText.TipCombo3);
                }
            }
        }
        // Updated even for one-hit combos, so maxCombo keeps the best chain of the battle.
        if (BattleScene.Instance != null && BattleScene.Instance.maxCombo < ComboCounter)
        {
            BattleScene.Instance.maxCombo = ComboCounter;
        }
    }

    void ClearCombo()
    {
        OnComboTweenFinish();
    }

    void ShowCombo()
    {
        Bg.SetActive(true);
        Number.text = ComboCounter.ToString();
        // Lerp clamps its t to 0..1: 10 hits give t 0.5 and scale 0.65, and from 20 hits on the
        // scale stays 1. The number tween targets scale + 0.5, so 1.15 and 1.5 in these cases.
        float scale = Mathf.Lerp(0.3f, 1, ComboCounter * 0.05f);
        int comboLevel = 0;
        // Tier 0 covers up to 20 hits, tier 1 covers 21 to 60, and tier 2 is above 60. The tier
        // indexes the gradient colour arrays and picks the LianJi child named "0", "1" or "2".
        if (ComboCounter <= 20)
        {
            comboLevel = 0;
        }
        else if (ComboCounter <= 60 && ComboCounter > 20)
        {
            comboLevel = 1;
        }
        else if (ComboCounter > 60)
        {
            comboLevel = 2;
        }
        // Replays the background pop on every tenth hit (10, 20, 30 and so on).
        if ((ComboCounter > 0) && (ComboCounter % 10 == 0))
        {
            TweenScale scaleTween = Bg.GetComponent<TweenScale>();
            scaleTween.ResetToBeginning();
            scaleTween.PlayForward();
        }
        //combo效果
        Number.gradientBottom = GlobalText.ComboBottomColor[comboLevel];
        Number.gradientTop = GlobalText.ComboTopColor[comboLevel];
        LianJi.SetChildActive(comboLevel.ToString());
        Bg.SetActive(true);
        TweenScale numberTween = Number.GetComponent<TweenScale>();
        numberTween.to = Vector3.one * (scale + 0.5f);
        // Restarting from the beginning makes each hit pop the number again, even if the previous
        // tween is still running.
        numberTween.ResetToBeginning();
        numberTween.PlayForward();
    }
}
