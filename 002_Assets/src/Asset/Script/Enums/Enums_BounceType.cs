/*
 * Spring kinds Bounce1 to Bounce14, numbered 1 to 14, with no zero member.
 */
using UnityEngine;

/// <summary>
/// 弹簧类型 
/// </summary>
public enum BounceType
{
    Bounce1 = 1,
    Bounce2,
    Bounce3,
    Bounce4,
    Bounce5,
    Bounce6,
    Bounce7,
    Bounce8,
    Bounce9,
    Bounce10,
    Bounce11,
    Bounce12,
    Bounce13,
    Bounce14
}
