/// <summary>
/// Holds how many Booster values exist, counted once through reflection.
/// </summary>
public static class BoosterHelper
{
    public static readonly int NumBooster = System.Enum.GetValues(typeof(Booster)).Length;
}
