/*
 * BaoZhen kinds, with None as the default zero value.
 */
using UnityEngine;

public enum BaoZhenType
{
    None,
    BaiduBear,
    HelloKitty,
    Candy,
    Panda,
}
