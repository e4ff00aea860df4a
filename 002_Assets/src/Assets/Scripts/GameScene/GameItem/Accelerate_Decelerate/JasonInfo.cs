/// <summary>
/// Value structs holding the parameters of an accelerate zone and a bounce pad; AccelerateInfo
/// carries exactly the fields AccelerateTrick.Init copies.
/// </summary>
public struct AccelerateInfo
{
    public AccelerateType AType;
    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    public float UVAnimSpeed;

    public AccelerateInfo(AccelerateType _type, float _dis, float _speed, float _factor, float _uv)
    {
        this.AType = _type;
        this.ZDistance = _dis;
        this.ZSpeed = _speed;
        this.SpeedFactor = _factor;
        this.UVAnimSpeed = _uv;
    }
}

/// <summary>
/// Unlike the BounceTrickInfo that BounceTrick.Init reads, this holds no row, effect or arrow
/// settings.
/// </summary>
public struct BounceInfo
{
    public BounceType BType;
    public float ZSpeed;
    public float YHeight;
    public float SpeedFactor;
    public BounceInfo(BounceType _type, float _speed, float _height, float _factor)
    {
        this.BType = _type;
        this.ZSpeed = _speed;
        this.YHeight = _height;
        this.SpeedFactor = _factor;
    }
}
