/*
 * Flag enum in which STAR_1 takes 2 implicitly after STAR_0 = 1, so the members are the distinct
 * bits 1, 2, 4 and 8 and can be combined with bitwise OR.
 */
using System;
[Flags]
public enum FIRST_STAR_TYPE
{
	STAR_0 = 1,
	STAR_1,
	STAR_2 = 4,
	STAR_3 = 8
}
