/// <summary>
/// Two scroll directions, Horizontal (0) and Vertical (1).
/// </summary>
public enum ScrollType
{
    Horizontal,
    Vertical
}
