/*
 * Inherits all model and label handling from CharacterBase unchanged.
 */
using UnityEngine;

public class CharacterCottonCandy : CharacterBase {
}
