/*
 * Empty CharacterBase subclass; showing, hiding and labels come from there.
 */
using UnityEngine;

public class CharacterIronFaceMan : CharacterBase
{
}
