/// <summary>
/// Enemy kinds; ToEnemyType casts DefeatTarget numbers straight onto these.
/// </summary>
public enum EnemyType
{
    None,
    Soldier,
    Wolf,
    Bird
}
