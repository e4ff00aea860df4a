/*
 * Swaps eye and mouth textures on a character's face objects using the ExpressionSO for
 * CurHeroType. The base class gives a random mouth change and a reset pose. Blinking and making a
 * face do nothing here and are filled in by per-hero subclasses.
 */
using UnityEngine;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

public class ExpressionLogic : MonoBehaviour
{
    public int CurHeroType = RoleLogicNew.HeroType.TuTu;

    public GameObject LeftEye;
    public GameObject RightEye;
    public GameObject Mouth;

    #region ABOUT VARIABLE
    private ExpressionSO _expressionInfo;
    protected ExpressionSO expressionInfo
    {
        get
        {
            if (null == _expressionInfo)
            {
                // Loaded once per component, through the per-type cache in ExpressionTools.
                _expressionInfo = ExpressionTools.LoadExpression(CurHeroType);
            }
            return _expressionInfo;
        }
    }
    #endregion

    #region ABOUT EXTENDS
	public void RandomChangeMouth(int _roleType)
    {
        // Integer Random.Range excludes its maximum, so the mouth index is 0, 1 or 2.
        ExMethod.ChangeTex(Mouth, expressionInfo.Tex4MouthLst[UnityEngine.Random.Range(0, 3)]);
	}

    public virtual void Nictation()
    {
    }

    protected virtual void nictationLeftReset()
    { 
    }

    protected virtual void nictationReset()
    {
    }

    public virtual void MadeAFace()
    { 
    }

    public virtual void MadeAFaceReset() {
        // Reset pose: eye texture 1 and mouth texture 2; RightEye may be absent.
        ExMethod.ChangeTex(LeftEye, expressionInfo.Tex4EyeLst[1]);
        if (null != RightEye)
        {
            ExMethod.ChangeTex(RightEye, expressionInfo.Tex4EyeLst[1]);
        }
        ExMethod.ChangeTex(Mouth, expressionInfo.Tex4MouthLst[2]);
    }
    #endregion
}
