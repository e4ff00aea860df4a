/*
 * Monster AI kinds counting from STAND = 1, so WALK is 2, CORSSROAD is 3 and WALKBACK is 4.
 */
using UnityEngine;

public enum MonsterAIType
{
	STAND = 1,
	WALK,
	CORSSROAD	//戗岔
	,WALKBACK,
}
