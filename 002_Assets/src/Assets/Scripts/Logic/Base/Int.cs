/// <summary>
/// Stores an integer only in encrypted form. It keeps the result of ExMethod.Encrypt and decrypts
/// on every read. Implicit conversions to and from int let it stand in for int, and each arithmetic
/// operator decrypts, computes, and returns a new encrypted Int. The constructor assigns falseValue
/// first because a struct's fields must all be set before its own property setter can be used.
/// </summary>
public struct Int
{
    private int falseValue;

    private Int(int _trueValue)
    {
        falseValue = 0;
        trueValue = _trueValue;
    }

    private int trueValue
    {
        get { return ExMethod.Decrypt(falseValue); }

        set { falseValue = ExMethod.Encrypt(value); }
    }

    public static Int One { get { return new Int(1); } }

    public static Int Zero { get { return new Int(0); } }

    public static implicit operator int(Int _src)
    {
        return _src.trueValue;
    }

    public static implicit operator Int(int _src)
    {
        return new Int(_src);
    }

    public static Int operator + (Int _src, int _delta)
    {
        return new Int(_src.trueValue + _delta);
    }

    public static Int operator +(Int _src, Int _delta)
    {
        return new Int(_src.trueValue + _delta.trueValue);
    }

    public static Int operator ++ (Int _src)
    {
        return new Int(++_src.trueValue);
    }

    public static Int operator -(Int _src, int _delta)
    {
        return new Int(_src.trueValue - _delta);
    }

    public static Int operator -(Int _src, Int _delta)
    {
        return new Int(_src.trueValue - _delta.trueValue);
    }

    public static Int operator --(Int _src)
    {
        return new Int(--_src.trueValue);
    }

    public override string ToString()
    {
        return trueValue.ToString();
    }

    public override int GetHashCode()
    {
        return trueValue.GetHashCode();
    }
}
