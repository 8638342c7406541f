/*
 * Tracks one battle. Awake publishes the instance, Update adds each frame's time to PlayTime until
 * the battle ends, and Complete sets the outcome flags on its first call only; later calls return
 * at once, so the first result stands.
 */
using UnityEngine;

public class LevelData
{
    public int Id;
}

/// <summary>
/// The running battle: its level, hero, quest and play time. Complete records the outcome once.
/// </summary>
public class BattleScene : MonoBehaviour
{
    public static BattleScene Instance;

    public LevelData levelData = new LevelData();
    public Hero hero;
    public Quest quest = new Quest();
    public bool isComplete;
    public bool isWin;
    public int maxCombo;
    public float PlayTime;
    private bool ended;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!ended)
        {
            PlayTime += Time.deltaTime;
        }
    }

    public Hero GetHero()
    {
        return hero;
    }

    public void Complete(bool win, float delay)
    {
        if (ended)
        {
            return;
        }
        ended = true;
        isComplete = true;
        isWin = win;
        Debug.Log("battle complete: " + (win ? "win" : "lose"));
    }
}
