/// <summary>
/// Game difficulty levels: Normal, which is the default zero, and Hard.
/// </summary>
public enum DifficultType
{
    Normal,
    Hard
}
