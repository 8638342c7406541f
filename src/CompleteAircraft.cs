/*
 * Ends the level in victory when a character of type 100 touches this trigger, and marks an escape
 * objective finished if the quest uses one. isComplete is set before Complete is called and is
 * checked first on entry, so the ending runs once per battle.
 */
using UnityEngine;

public class CompleteAircraft : MonoBehaviour
{
    private bool hasZombie = false;

    void OnEnable()
    {
        // In auto battle the box collider gets a height of 10 and keeps its width, which changes
        // the zone the hero has to reach.
        if (BattleScene.Instance.GetHero().autoBattle)
        {
            var col = GetComponent<BoxCollider2D>();
            var vector = col.size;
            vector.y = 10;
            col.size = vector;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (BattleScene.Instance.isComplete)
        {
            return;
        }
        Character character = other.GetComponent<Character>();
        if (character != null)
        {
            if (character.type == 100)
            { 
                if (BattleScene.Instance.quest.objectives is QuestObjective_Escape)
                {
                    (BattleScene.Instance.quest.objectives as QuestObjective_Escape).isFinished = true;
                    BattleScene.Instance.quest.isFinished = true;
                }

                BattleScene.Instance.isComplete = true;
                GetComponent<Collider2D>().enabled = false;
                BattleScene.Instance.Complete(true, 0f);
            }
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        // Repeats the entry check on every physics step while overlapping, so a character that is
        // already inside is still handled.
        OnTriggerEnter2D(collider);
    }
}
