/*
 * Holds the per-run counters and raises the matching event with the new value whenever a setter
 * changes one. Every setter goes through change, which ignores a write of the current value, so
 * listeners see only real changes. Reset zeroes the fields directly and notifies no one.
 */
using System;

// 本局的成就统计，每项改变时发事件（AchieveCollectManager 据此更新单局成就）
public class AchieveStatistics
{
	/// <summary>
	/// Each event receives the property's new total, not the amount it changed by.
	/// </summary>
	public event Action<int> OnGoldChanged, OnYellowStarChanged, OnColorfulStarChanged;
	public event Action<int> OnTriggerBounce, OnTriggerAccelerate, OnTriggerDecelerate, OnCrashObstacle, OnCollectFoodMat;
	public event Action<int> OnUseDash, OnUseHealth, OnUseJump;
	public event Action<int> OnKillHen, OnKillRabbit, OnKillFly;
	public event Action<int> OnFingerLeftMove, OnFingerRightMove;

	/// <summary>
	/// Outside the constructor-free setters, only change and Reset write these fields. Writing a
	/// field directly would skip its event.
	/// </summary>
	private int gold, yellowStar, colorfulStar, triggerBounce, triggerAccelerate, triggerDecelerate, crashObstacle, collectFoodMat;
	private int useDash, useHealth, useJump, killHen, killRabbit, killFly, fingerLeft, fingerRight;

	/// <summary>
	/// Example: with Gold at 10, Gold += 5 sets 15 and fires OnGoldChanged(15). Setting 15 again
	/// fires nothing.
	/// </summary>
	public int Gold { get { return gold; } set { change(ref gold, value, OnGoldChanged); } }
	public int YellowStar { get { return yellowStar; } set { change(ref yellowStar, value, OnYellowStarChanged); } }
	public int ColorfulStar { get { return colorfulStar; } set { change(ref colorfulStar, value, OnColorfulStarChanged); } }
	public int TriggerBounce { get { return triggerBounce; } set { change(ref triggerBounce, value, OnTriggerBounce); } }
	public int TriggerAccelerate { get { return triggerAccelerate; } set { change(ref triggerAccelerate, value, OnTriggerAccelerate); } }
	public int TriggerDecelerate { get { return triggerDecelerate; } set { change(ref triggerDecelerate, value, OnTriggerDecelerate); } }
	public int CrashObstacleNumber { get { return crashObstacle; } set { change(ref crashObstacle, value, OnCrashObstacle); } }
	public int CollectFoodMatNumber { get { return collectFoodMat; } set { change(ref collectFoodMat, value, OnCollectFoodMat); } }
	public int UseDashNumber { get { return useDash; } set { change(ref useDash, value, OnUseDash); } }
	public int UseHealthNumber { get { return useHealth; } set { change(ref useHealth, value, OnUseHealth); } }
	public int UseJumpNumber { get { return useJump; } set { change(ref useJump, value, OnUseJump); } }
	public int KillHenNumber { get { return killHen; } set { change(ref killHen, value, OnKillHen); } }
	public int KillRabbitNumber { get { return killRabbit; } set { change(ref killRabbit, value, OnKillRabbit); } }
	public int KillFlyNumber { get { return killFly; } set { change(ref killFly, value, OnKillFly); } }
	public int FingerLeftMove { get { return fingerLeft; } set { change(ref fingerLeft, value, OnFingerLeftMove); } }
	public int FingerRightMove { get { return fingerRight; } set { change(ref fingerRight, value, OnFingerRightMove); } }

	// 新的一局：清零（不发事件）
	public void Reset()
	{
		// Listeners are not told about the reset, so anything built from the events keeps its old
		// values until the next change.
		gold = yellowStar = colorfulStar = triggerBounce = triggerAccelerate = triggerDecelerate = crashObstacle = collectFoodMat = 0;
		useDash = useHealth = useJump = killHen = killRabbit = killFly = fingerLeft = fingerRight = 0;
	}

	private static void change(ref int _field, int _value, Action<int> _event)
	{
		// The event is passed in as a value, so the handlers invoked are the ones subscribed when
		// the setter ran.
		if (_field == _value)
			return;
		_field = _value;
		if (_event != null)
			_event(_value);
	}
}
