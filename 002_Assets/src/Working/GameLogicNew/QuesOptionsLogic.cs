/*
 * Holds one answer button's label and correctness; SetOption fills both, and a click forwards the
 * option and its correctness to QuestionPanelLogic.
 */
using UnityEngine;


public class QuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;
    public FourOptions ThisOption;

    public bool thisOptionIsRight;


    public void SetOption(string _txt, bool _isRight)
    {
        ExMethod.SetText(OptionTxt, _txt);

        thisOptionIsRight = _isRight;
    }

    public void Invoke_ChoiceOption()
    { 
        QuestionPanelLogic.m_pIns.MakeChoice(ThisOption, thisOptionIsRight); //执行选择操作 点击拒绝后才执行其他操作
    }
}
