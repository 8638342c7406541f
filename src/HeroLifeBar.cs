/*
 * Player version of LifeBar: it fills a sprite instead of scaling a transform, and prints the
 * hero's life as current and maximum values.
 */
using UnityEngine;

//玩家血条
public class HeroLifeBar : LifeBar
{
    public UI2DSprite lifeui;
    public UILabel lifeText;
    public Character mHero;


    /// <summary>
    /// Reads the hero from BattleScene and ignores defenceType; unlike the base Init, it does not
    /// activate the object.
    /// </summary>
    public override void Init(int defenceType, float lifeScale)
    {
        mHero = BattleScene.Instance.hero;
        UpdateLifeBar(lifeScale);
    }

    public override void UpdateLifeBar(float lifeScale)
    {
        lifeui.fillAmount = Mathf.Clamp(lifeScale ,0,1);

        if (mHero != null)
        {
            // Life is clamped to 0..lifeMax and truncated to whole numbers for the text.
            float nowLife = Mathf.Clamp(mHero.life, 0, mHero.lifeMax);
            lifeText.text = string.Format(GlobalText.LevelText, (int)nowLife, (int)mHero.lifeMax);
        }
    }

    public override void UpdateAttribute(int defenceType)
    {
    }

    /// <summary>
    /// Empty, so calls to hide the bar leave the player bar visible.
    /// </summary>
    public override void HideBlood()
    {

    }
}
