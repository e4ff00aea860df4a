/*
 * Reads only the first touch each frame while m_bStart is set. A drag past MinSwipeDistance
 * becomes one move, jump or down command, and a release without such a drag becomes an attack.
 */
using UnityEngine;

// 触屏输入：滑动转为左右移动、跳跃、下滑，点击为攻击，交给 RoleControl.DispatchCommand；可补发一个延后的指令
public class TouchScreenInput : MonoBehaviour
{
	public static TouchScreenInput m_pIns = null;

	public bool m_bStart = false;
	public bool StartTimer = false;			// 一次滑动正在进行
	public float MinSwipeDistance = 30f;

	private Vector2 startPos;
	private ROLE_ACTION lastCommand = ROLE_ACTION.ACTION_NONE;

	void Awake()
	{
		m_pIns = this;
	}

	public void Reset()
	{
		m_bStart = false;
		StartTimer = false;
		lastCommand = ROLE_ACTION.ACTION_NONE;
	}

	// 下一帧补发的指令
	public void SetLastCommand(ROLE_ACTION _action)
	{
		lastCommand = _action;
	}

	void Update()
	{
		if (!m_bStart)
			return;
		if (lastCommand != ROLE_ACTION.ACTION_NONE)
		{
			// Cleared before dispatch and sent before touch handling, so a queued command runs
			// once, ahead of any swipe in this frame.
			ROLE_ACTION action = lastCommand;
			lastCommand = ROLE_ACTION.ACTION_NONE;
			RoleControl.m_pIns.DispatchCommand(action);
		}
		if (Input.touchCount == 0)
			return;
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			StartTimer = true;
			startPos = touch.position;
			return;
		}
		if (!StartTimer)
			return;
		Vector2 delta = touch.position - startPos;
		// Compared squared: with 30, delta (20, 25) gives 1025 ≥ 900, and since |y| > |x| and y >
		// 0 the command is jump. Equal |x| and |y| count as vertical.
		if (delta.x * delta.x + delta.y * delta.y >= MinSwipeDistance * MinSwipeDistance)
		{
			StartTimer = false;
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				RoleControl.m_pIns.DispatchCommand(delta.x < 0 ? ROLE_ACTION.ACTION_MOVE_LEFT : ROLE_ACTION.ACTION_MOVE_RIGHT);
			else
				RoleControl.m_pIns.DispatchCommand(delta.y > 0 ? ROLE_ACTION.ACTION_JUMP : ROLE_ACTION.ACTION_DOWN);
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			StartTimer = false;
			RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
		}
	}
}
