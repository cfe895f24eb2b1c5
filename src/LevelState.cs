/// <summary>
/// 关卡状态 Lock comes first, so a new array reads locked.
/// </summary>
public enum LevelState
{
    Lock,
    Open,
    Pass,
    FirstPass,
}
