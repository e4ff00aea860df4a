/*
 * Five character states valued 1 to 5, Running through Dead; the default 0 matches none.
 */
using UnityEngine;

public enum CharacterState
{
    Running =1,

    Jumping,

    Attacking,

    Injuring,

    Dead,
}
