/*
 * Buff kinds for coin count and score count, numbered 1 and 2.
 */
using UnityEngine;


public enum BuffType
{
    COIN_NUM = 1,
    SCORE_NUM = 2,
}
