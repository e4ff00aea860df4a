/*
 * Blink and face poses for a hero whose two eyes share eye-list textures and whose RightEye object
 * is optional. About half of blinks close only the left eye, a wink, and the rest close both, each
 * reopening after 0.2 seconds. Resetting a face uses the base pose.
 */
using UnityEngine;
using GameLogicNew;

public class ExpressionLogic4Tutu : ExpressionLogic
{
    #region ABOUT EXTENDS
    public override void Nictation()
    {
        // Random.Range(0, 2) returns 0 or 1, so each branch runs about half the time.
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[0]);
            Invoke("nictationLeftReset", 0.2f);
        }
        else
        {
            ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[0]);
            if (null != RightEye)
            {
                ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[0]);
            }
            Invoke("nictationReset", 0.2f);
        }
    }

    protected override void nictationLeftReset()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
    }

    protected override void nictationReset()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
        if (null != RightEye)
        {
            ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[1]);
        }
    }

    public override void MadeAFace()
    {
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[2]);
        if (null != RightEye)
        {
            ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[2]);
        }
        ExMethod.ChangeTex(Mouth, expressionInfo.Tex4MouthLst[Random.Range(0, 2)]);
    }
    #endregion
}
