/// <summary>
/// Visual effect style of a bounce, either Normal or Cloud.
/// </summary>
public enum BounceEffectType
{
    Normal,
    Cloud,
}
