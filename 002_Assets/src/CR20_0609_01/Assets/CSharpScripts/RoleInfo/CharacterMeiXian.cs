/*
 * Hero component with no members beyond CharacterBase's shared behaviour.
 */
using UnityEngine;

public class CharacterMeiXian : CharacterBase
{
}
