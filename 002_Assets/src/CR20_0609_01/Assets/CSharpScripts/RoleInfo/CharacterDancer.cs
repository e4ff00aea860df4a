/*
 * Adds no members; behaves exactly like the CharacterBase it extends.
 */
using UnityEngine;

public class CharacterDancer : CharacterBase {
    
}
