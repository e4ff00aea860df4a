/*
 * Ten camera states valued 1 to 10, from FOLLOW to LEVEL_END; the default 0 matches none.
 */
using UnityEngine;

public enum CameraState
{
	FOLLOW = 1,

	SHAKE,

	FIX,

	SHAKE_FOLLOW,

	START_ANIM,

	START_STAY,

	START_ANIM_END,

    PRE_TITAN_FOLLOW,

    SHAKE_FOLLOW_TITAN,

    LEVEL_END,
}
