/// <summary>
/// プレイヤー種別
/// </summary>
public enum PlayerKind
{
    PLAYER1,
    PLAYER2,
}
