/*
 * Hero component relying entirely on CharacterBase for its panel behaviour.
 */
using UnityEngine;

public class CharacterDemonGirl : CharacterBase {
    
}
