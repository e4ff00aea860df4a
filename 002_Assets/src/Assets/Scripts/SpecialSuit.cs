/*
 * Exposes a single suit Renderer field and has no behaviour.
 */
using UnityEngine;

public class SpecialSuit : MonoBehaviour
{
    public Renderer SuitRender;
}
