/// <summary>
/// プレイモード: the one-player game goes by three names, all one value.
/// </summary>
public enum PlayMode
{
    SINGLE_MODE,
    BATTLE_300 = SINGLE_MODE,
    STORY = SINGLE_MODE,
    BATTLE_MODE,
    TUTORIAL,
}
