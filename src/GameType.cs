/// <summary>
/// Game modes: the standard levels (easy) and free play (infinity).
/// </summary>
public enum GameType
{
    easy,
    infinity
}
