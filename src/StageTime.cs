/// <summary>
/// 背景の時間帯: the value is the index of the light that BattleManager.SetBg turns on.
/// </summary>
public enum StageTime
{
    NORMAL,
    EVENING,
    NIGHT,
}
