/// <summary>
/// The stages' saved progress and the one saved checkpoint, kept in GamePrefs. Stages unlock in
/// order, up to GamePrefs' unlocked zone and stage.
/// </summary>
public static class StageDataManager
{
    private static CheckpointData _checkpoint;

    /// <summary>
    /// Loaded once and shared, so changes to it are what SaveCheckpoint saves. Its Stage is -1 when
    /// none is saved.
    /// </summary>
    public static CheckpointData GetCheckpoint()
    {
        if (_checkpoint == null)
        {
            _checkpoint = CheckpointData.Deserialize(GamePrefs.Checkpoint);
        }
        return _checkpoint;
    }

    /// <summary>
    /// The saved checkpoint if it is in this stage, else null.
    /// </summary>
    public static CheckpointData GetCurrentCheckpoint(int zone, int stage)
    {
        CheckpointData checkpoint = GetCheckpoint();
        return checkpoint.Zone == zone && checkpoint.Stage == stage ? checkpoint : null;
    }

    public static void SaveCheckpoint()
    {
        GamePrefs.Checkpoint = GetCheckpoint().Serialize();
    }

    public static void ResetCheckpoint()
    {
        _checkpoint = new CheckpointData();
        SaveCheckpoint();
    }

    public static StageData GetStageData(int zone, int stage)
    {
        bool unlocked = zone < GamePrefs.UnlockedZone || (zone == GamePrefs.UnlockedZone && stage <= GamePrefs.UnlockedStage);
        return new StageData(GamePrefs.GetStageStars(zone, stage), unlocked);
    }

    public static bool IsZoneUnlocked(int zone)
    {
        return GetStageData(zone, 1).IsUnlocked;
    }

    /// <summary>
    /// Unlocks every stage up to this one.
    /// </summary>
    public static void UnlockToStage(int zone, int stage)
    {
        if (!GetStageData(zone, stage).IsUnlocked)
        {
            GamePrefs.UnlockedZone = zone;
            GamePrefs.UnlockedStage = stage;
        }
    }
}
