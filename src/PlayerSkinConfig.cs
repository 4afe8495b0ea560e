/// <summary>
/// Inspector data that PlayerConfig holds and hands out; nothing in the build reads inside it.
/// </summary>
[System.Serializable]
public class PlayerSkinConfig
{
}
