// 关卡内的操作引导：切换引导阶段，按跑道位置发来的消息开启左右移动、跳跃、攻击、磁铁各步
public class TutorialManager
{
	public static TutorialManager m_pIns = new TutorialManager();

	/// <summary>
	/// Returns itself so calls can chain, e.g. SwitchTutorial(stage).StartTutorial().
	/// </summary>
	public TutorialManager SwitchTutorial(TUTORIAL_STAGE _stage)
	{
		Singleton<TutorialControl>.Instance.SwitchTutorialProgress(_stage);
		return this;
	}

	// 新一轮引导：各步重新等待玩家完成
	public void StartTutorial()
	{
		// Clears all waiting flags first, then the four finish flags, so every step must be done
		// again.
		EndTutorial();
		RoleControl.MoveLeftTutorialFinishFlag = false;
		RoleControl.MoveRightTutorialFinishFlag = false;
		RoleControl.JumpTutorialFinishFlag = false;
		RoleControl.AtkTutorialFinishFlag = false;
	}

	public void ProcessMessage(TUTORIAL_MESSAGE _msg)
	{
		// Messages without a case are ignored.
		switch (_msg)
		{
			case TUTORIAL_MESSAGE.SHOW_TIP_LEFT:
				// Left and right tips raise a waiting flag and slow the role instead of pausing.
				TutorialSwitchRoad.LeftTutorialFlag = true;
				RoleControl.m_pIns.TutorialSlowDown();
				break;
			case TUTORIAL_MESSAGE.SHOW_TIP_RIGHT:
				TutorialSwitchRoad.RightTutorialFlag = true;
				RoleControl.m_pIns.TutorialSlowDown();
				break;
			case TUTORIAL_MESSAGE.SHOW_TIP_UP:
				TutorialJump.JumpTutorialFlag = true;
				GameUIController.m_pIns.PauseGame(true);		// 跳跃后由 RoleControl 解除
				break;
			case TUTORIAL_MESSAGE.ATK:
				// Attack and magnet steps are handed to UpgradeTutorial; no waiting flag is set
				// here.
				Singleton<UpgradeTutorial>.Instance.AttackTutorial();
				break;
			case TUTORIAL_MESSAGE.MAGNENT:
				Singleton<UpgradeTutorial>.Instance.MagnetTutorial();
				break;
			// 角色死亡：引导关的复活由 GameUIController 处理
		}
	}

	// 当前一步完成
	public void EndTutorial()
	{
		TutorialSwitchRoad.LeftTutorialFlag = false;
		TutorialSwitchRoad.RightTutorialFlag = false;
		TutorialJump.JumpTutorialFlag = false;
		TutorialAttack.AtkTutorialFlag = false;
	}
}

// 引导中等待的操作
public static class TutorialSwitchRoad
{
	/// <summary>
	/// Static, so the flags outlive any level until EndTutorial or StartTutorial clears them.
	/// </summary>
	public static bool LeftTutorialFlag = false;
	public static bool RightTutorialFlag = false;
}

public static class TutorialJump
{
	public static bool JumpTutorialFlag = false;
}

public static class TutorialAttack
{
	public static bool AtkTutorialFlag = false;
}
