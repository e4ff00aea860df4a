/*
 * Blink and face poses for a hero whose right eye has its own textures at higher eye-list indices
 * (2 to 4) than the left (0 and 1). Each blink shuts both eyes for 0.2 seconds, then restores eye
 * textures 1 and 3 through a method called by name.
 */
using UnityEngine;
using GameLogicNew;

public class ExpressionLogic4ShuaZi : ExpressionLogic
{
    #region ABOUT EXTENDS
    public override void Nictation()
    {
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[0]);
            ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[2]);
            // Invoke finds the method by its string name, so renaming nictationLeftReset or
            // nictationReset quietly stops the eyes from reopening.
            Invoke("nictationLeftReset", 0.2f);
        }
        else
        {
            ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[0]);
            ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[2]);
            Invoke("nictationReset", 0.2f);
        }
    }

    protected override void nictationLeftReset()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
        ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[3]);
    }

    protected override void nictationReset()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
        ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[3]);
    }

    public override void MadeAFace()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[3]);
        ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[4]);
        // The mouth index is 0 or 1; this pose needs at least five eye textures in the list.
        ExMethod.ChangeTex(Mouth, expressionInfo.Tex4MouthLst[Random.Range(0, 2)]);
    }

    public override void MadeAFaceReset() {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
        ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[3]);
        // Mouth texture 2 matches the base reset, while the right eye gets its own texture 3.
        ExMethod.ChangeTex(Mouth, expressionInfo.Tex4MouthLst[2]);
    }
    #endregion
}
