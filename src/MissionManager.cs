public static class MissionManager
{
    /// <summary>
    /// The saved mission with its saved progress; null once every mission is done.
    /// </summary>
    public static Mission CurrentMission
    {
        get
        {
            Mission[] missions = MissionConfig.Instance.Missions;
            if (GamePrefs.MissionIndex >= missions.Length)
            {
                return null;
            }
            Mission mission = missions[GamePrefs.MissionIndex];
            mission.Count = GamePrefs.MissionCount;
            return mission;
        }
    }
}
