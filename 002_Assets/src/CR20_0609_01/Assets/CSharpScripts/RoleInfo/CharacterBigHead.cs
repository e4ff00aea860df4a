/*
 * Hero component adding nothing to CharacterBase's shared display behaviour.
 */
using UnityEngine;

public class CharacterBigHead : CharacterBase {
    
}
