/*
 * Empty subclass whose behaviour all comes from CharacterBase.
 */
using UnityEngine;

public class CharacterManHero : CharacterBase
{
}
