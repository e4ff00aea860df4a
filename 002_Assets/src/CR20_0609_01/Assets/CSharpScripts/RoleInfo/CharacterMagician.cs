/*
 * Adds nothing; model display and label updates are CharacterBase's.
 */
using UnityEngine;

public class CharacterMagician : CharacterBase {
}
