/*
 * Uses the base firework sequence unchanged, at both upper and lower positions.
 */
using UnityEngine;

public class FireworkEffect4QZ : FireworkEffectBase
{

}
