/*
 * Forwards activity timing callbacks to the main-screen TimeLimitView. The view is fetched on
 * every call, so a view created later is picked up, and each callback does nothing while there is
 * none. Pre-start passes false to the countdown display; start and pre-finish pass true.
 */
using System;

/// <summary>
/// 限时活动的显示：把 ActivityLogic 的倒计时交给主界面的 TimeLimitView
/// </summary>
public class ActivityView : IActivityView
{
    public static ActivityView m_pIns = new ActivityView();

    private TimeLimitView view
    {
        get { return TimeLimitView.instance; }
    }

    public void OnActivityPreStart(TimeSpan _countDown)
    {
        if (view != null) view.DisPlayActivityCountDown(_countDown, false);
    }

    public void OnActivityStart(TimeSpan _countDown)
    {
        if (view != null) view.DisPlayActivityCountDown(_countDown, true);
    }

    public void OnActivityPreFinish(TimeSpan _countDown)
    {
        if (view != null) view.DisPlayActivityCountDown(_countDown, true);
    }

    public void OnActivityFinish()
    {
        if (view != null) view.ActivityOver();
    }

    //切换到下一个活动时段：先复位显示，随后的倒计时回调再显示新时段
    public void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime)
    {
        if (view != null) view.ActivityOver();
    }
}
