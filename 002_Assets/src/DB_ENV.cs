/*
 * Two environment values: PRD is 0, so the default selects it, and DEV is 1.
 */
using UnityEngine;

public enum DB_ENV
{
	PRD = 0,
	DEV = 1,
}
