/*
 * Adds no fields or methods; CharacterBase handles everything shown.
 */
using UnityEngine;

public class CharacterMum : CharacterBase {
}
