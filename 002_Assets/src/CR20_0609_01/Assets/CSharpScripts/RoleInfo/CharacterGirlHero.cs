/*
 * Declares no members of its own beyond what CharacterBase provides.
 */
using UnityEngine;

public class CharacterGirlHero : CharacterBase
{
}
