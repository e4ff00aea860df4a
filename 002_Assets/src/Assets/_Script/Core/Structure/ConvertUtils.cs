/*
 * Turns text into numbers and returns 0 for null, empty or unparsable input, because TryParse
 * leaves its out value at 0 on failure. Parsing follows the current culture.
 */
using System;

/// <summary>
/// 型別轉換
/// </summary>
public static class ConvertUtils
{
    /// <summary>
    /// 將其轉為Int32型別，如無法轉換則為0
    /// </summary>
    public static int ToInt32(string val)
    {
        if (string.IsNullOrEmpty(val)) { return 0; }

        int Result;
        Int32.TryParse(val, out Result);

        return Result;
    }

    /// <summary>
    /// 將其轉為Float型別，如無法轉換則為0
    /// </summary>
    public static float ToSingle(string val)
    {
        if (string.IsNullOrEmpty(val)) { return 0; }

        float Result;
        float.TryParse(val, out Result);

        return Result;
    }
}
