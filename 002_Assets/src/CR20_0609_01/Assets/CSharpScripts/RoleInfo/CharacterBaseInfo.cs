/*
 * Declares an empty component with no fields or behaviour.
 */
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
 
public class CharacterBaseInfo : MonoBehaviour
{
}
