/*
 * Three pan grades numbered from 1, so the default value 0 matches none of them.
 */
using UnityEngine;

public enum CK_PanType
{
	Normal = 1,
	Good,
	Best,
}
