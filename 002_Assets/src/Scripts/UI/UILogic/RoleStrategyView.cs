/*
 * Adds nothing to SuitStrategyView; it behaves identically under its own component type.
 */
using UnityEngine;

public class RoleStrategyView : SuitStrategyView 
{
}
