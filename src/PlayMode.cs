/// <summary>
/// プレイモード
/// </summary>
public enum PlayMode
{
    SINGLE_MODE,
    BATTLE_MODE,
    TUTORIAL,
}
