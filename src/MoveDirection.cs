/// <summary>
/// 拖动方向
/// </summary>
public enum MoveDirection
{
    leftToRight,
    rightToLeft,
    BottonToTop,
    TopToBotton,
}
