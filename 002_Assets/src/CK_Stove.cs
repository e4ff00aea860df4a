/*
 * Stove choice: None is 0, and the two stoves are 1 and 2.
 */
using UnityEngine;

public enum CK_Stove
{
	None = 0,
	One,
	Two,
}
