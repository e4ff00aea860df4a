/// <summary>
/// Accelerator kinds Accelerate1 to Accelerate8, numbered 1 to 8.
/// </summary>
public enum AccelerateType
{
    Accelerate1 = 1,
    Accelerate2,
    Accelerate3,
    Accelerate4,
    Accelerate5,
    Accelerate6,
    Accelerate7,
    Accelerate8,
}
