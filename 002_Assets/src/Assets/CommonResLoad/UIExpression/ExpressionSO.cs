/*
 * Texture lists for one hero's expressions; the expression logic classes fix what each index
 * means.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Expression", menuName = "Expression")]
public class ExpressionSO : ScriptableObject
{
    public List<Texture> Tex4MouthLst;
    public List<Texture> Tex4EyeLst;
}
