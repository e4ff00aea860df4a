/// <summary>
/// Arrow style shown for a bounce: Old, RectBounce, or None.
/// </summary>
public enum BounceArrowType
{
    Old,
    RectBounce,
    None,       //无箭头
}
