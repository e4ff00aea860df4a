/*
 * Quiz answer phases, with BEFORE as 1 and START as 2 and no zero member.
 */
using UnityEngine;


public enum AnswerState
{
    BEFORE = 1,
    START = 2,
}
