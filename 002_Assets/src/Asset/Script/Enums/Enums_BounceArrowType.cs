public enum BounceArrowType
{
    Old,
    RectBounce,
}
