/*
 * Empty CharacterBase subclass; display and labels are inherited unchanged.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening.Plugins.Options;

public class CharacterPanda : CharacterBase {
   
}
