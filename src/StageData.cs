/// <summary>
/// A stage's saved progress.
/// </summary>
public class StageData
{
    public StageData(int starCount, bool isUnlocked)
    {
        StarCount = starCount;
        IsUnlocked = isUnlocked;
    }

    public int StarCount { get; }

    public bool IsUnlocked { get; }
}
