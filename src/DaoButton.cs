/*
 * Melee attack button built on FireButton. A press can be blocked by a lock; otherwise it pulls an
 * auto-battling hero out of auto mode and forwards the press to the hero's melee attack state.
 */
using UnityEngine;

public class DaoButton : FireButton
{
    public bool _isButtonDowns;

    public bool lockFlag;
    public GameObject lockMask;
    public GameObject lightRoot;

    public override void Press()
    {
        // While locked, the press is dropped before any input is sent.
        if (lockFlag)
        {
            return;
        }
        
        base.Press();
        _isButtonDowns = true;
        // After the battle ends, the press still reaches SimInput but changes no hero state.
        if (BattleScene.Instance.isComplete)
        {
            return;
        }

        Hero hero = BattleScene.Instance.GetHero();
        if (hero.autoBattle)
        {
            hero.ChangeStateToAuto(0); //自动攻击间刀让出状态，灵兆大招0
        }

        if (BattleScene.Instance.hero.currState is HeroMeleeAttackState)
        {
            (BattleScene.Instance.hero.currState as HeroMeleeAttackState).OnDaoButtonPress();
        }
    }

    public override void Release()
    {
        base.Release();
        _isButtonDowns = false;
    }

    /// <summary>
    /// Without a lockMask the call does nothing, so lockFlag keeps its previous value.
    /// </summary>
    public void SetLock(bool lockFlag)
    {
        if (lockMask == null)
        {
            return;
        }
        this.lockFlag = lockFlag;
        lockMask.SetActive(lockFlag);
    }
}
