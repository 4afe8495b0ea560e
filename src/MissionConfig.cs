/*
 * Singleton asset holding the mission list. By default it holds five missions, each built from an
 * action, a target enum cast to int, and a number.
 */
using UnityEngine;

public class MissionConfig : SingletonScriptableObject<MissionConfig>
{
    /// <summary>
    /// The missions, done one after another in this order.
    /// </summary>
    [SerializeField]
    private Mission[] _missions =
    {
        new Mission(MissionAction.Collect, (int)CollectionTarget.Coin, 50),
        new Mission(MissionAction.Defeat, (int)DefeatTarget.Soldier, 10),
        new Mission(MissionAction.Misc, (int)MiscTarget.UseBooster, 1),
        new Mission(MissionAction.Discover, (int)DiscoveryTarget.SecretArea, 1),
        new Mission(MissionAction.Collect, (int)CollectionTarget.Star, 10)
    };

    public Mission[] Missions => _missions;
}
