/*
 * Empty subclass; every behaviour comes from CharacterBase as written.
 */
using UnityEngine;

public class CharacterDad : CharacterBase {
}
