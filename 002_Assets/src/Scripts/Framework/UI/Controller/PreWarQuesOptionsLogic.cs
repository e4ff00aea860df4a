/*
 * Binds one answer slot to the quiz panel: SetOption stores the owning panel, the label text and
 * whether this text is the correct answer, and the click callback hands this slot's FourOptions
 * value and that flag back to the panel.
 */
using UnityEngine;
/// <summary>
/// 问答选项 处理
/// </summary>
public class PreWarQuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;
    public FourOptions ThisOption;
    public bool thisOptionIsRight;

    private PreWarAnswerPanelLogic manager;

    public void SetOption(PreWarAnswerPanelLogic _manager, string _txt, bool _isRight)
    {
        manager = _manager;
        ExMethod.SetText(OptionTxt, _txt);
        thisOptionIsRight = _isRight;
    }

    /// <summary>
    /// 选个答案
    /// </summary>
    public void Invoke_ChoiceOption()
    {
        // Requires SetOption to have run first; until then manager is null.
        manager.MakeChoice(ThisOption, thisOptionIsRight);
    }
}
