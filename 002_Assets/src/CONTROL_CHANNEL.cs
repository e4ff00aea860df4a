/*
 * Channel codes 0 to 4 run in sequence, and one further channel is set apart at 101.
 */
using UnityEngine;

public enum CONTROL_CHANNEL
{
    CC_NONE = 0,

    CC_GAME_BASE = 1,

    CC_EGAME = 2,

    CC_WOSTORE = 3,

    CC_OPPO = 4,

    CC_Muzhiwan = 101,
}
