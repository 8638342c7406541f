/// <summary>
/// Holds completion flags: a quest with one objective, each with its own flag.
/// </summary>
public class QuestObjective
{
    public bool isFinished;
}

public class QuestObjective_Escape : QuestObjective
{
}

public class Quest
{
    public QuestObjective objectives;
    public bool isFinished;
}
