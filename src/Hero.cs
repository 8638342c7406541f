public class HeroState
{
}

public class HeroMeleeAttackState : HeroState
{
    public int skill;
    public bool chainNextHit;

    public HeroMeleeAttackState(int skill)
    {
        this.skill = skill;
    }

    /// <summary>The next melee hit is chained to this one.</summary>
    public void OnDaoButtonPress()
    {
        chainNextHit = true;
    }
}

public class Hero : Character
{
    public bool autoBattle;
    public HeroState currState = new HeroState();

    /// <summary>Leaves auto attack for the melee state that skill names.</summary>
    public void ChangeStateToAuto(int skill)
    {
        currState = new HeroMeleeAttackState(skill);
    }
}
