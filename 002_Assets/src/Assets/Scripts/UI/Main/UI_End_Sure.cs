using UnityEngine;

/// <summary>
/// 数字滚动动画
/// </summary>
public class LabelAnimation
{
    /// <summary>
    /// UI上展示金币数值的主Label
    /// </summary>
    public UILabel MyLabel;

    /// <summary>
    /// 动画 动态数字 起始值
    /// </summary>
    public int StartValue;

    /// <summary>
    /// 动画 动态数字 终值
    /// </summary>
    public int FinalValue;

    /// <summary>
    /// 存储动画动态数字动画显示时间的变量
    /// </summary>
    public float UpdateTime = 1f;

    /// <summary>
    /// 动画动态数字动画播放时间
    /// </summary>
    private float updateTimer;

    /// <summary>
    /// 动画动态数字键一帧所需时间
    /// </summary>
    private float onceFrameTime = 0.06f;

    /// <summary>
    /// 动画动态数字标记更新中的状态
    /// </summary>
    private bool updating;

    public LabelAnimation(UILabel _label, int _startV, int _finalV)
    {
        MyLabel = _label;
        StartValue = _startV;
        FinalValue = _finalV;
        updating = true;
    }

    /// <summary>
    /// 播放动态数字
    /// </summary>
    public void Play()
    {
        if (updating)
        {
            // Advances a fixed 0.06 per call, not by frame time. With UpdateTime 1 the final value
            // shows on the 17th call. An UpdateTime of 0 makes the ratio infinite, so the final
            // value shows on the first call.
            updateTimer += onceFrameTime;
            MyLabel.SetText(getValueByRatio(StartValue, FinalValue, updateTimer / UpdateTime).ToString());
            if (updateTimer >= UpdateTime)
            {
                updating = false;
            }
        }
    }

    /// <summary>
    /// 获取动画动态数字的值
    /// </summary>
    /// <param name="_startV">动画动态数字起始值</param>
    /// <param name="_finalV">动画动态数字终值</param>
    /// <param name="_ratio">目前动态数字变化比例</param>
    /// <returns></returns>
    private int getValueByRatio(int _startV, int _finalV, float _ratio)
    {
        int result;
        if (_ratio < 0)
        {
            result = _startV;
        }
        else if (_ratio >= 1)
        {
            result = _finalV;
        }
        else
        {
            // Truncates toward zero: going from 0 to 100, a ratio of 0.06 shows 6.
            result = (int)(_startV + (_finalV - _startV) * _ratio);
        }
        return result;
    }
}
