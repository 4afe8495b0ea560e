/// <summary>
/// The three playable heroes; Dlex and Clex each have their own config class.
/// </summary>
public enum PlayerType
{
    Alex,
    Dlex,
    Clex
}
