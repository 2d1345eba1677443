/// <summary>
/// ゲームモード (saved as an int under "GameMode").
/// </summary>
public enum GameMode
{
    NONE,
    ENDRESS,
}
