/*
 * Plays the default clip of the assigned Animation, and does nothing if none is assigned.
 */
using UnityEngine;

public class LevelFinishAnimStar : MonoBehaviour
{

	#region 变量
	[SerializeField] private Animation uiShakeAnim;						//关卡完成中星星震动动画
	#endregion


	#region 事件
	public void PlayUiShakeAnim()
	{
		if(null != uiShakeAnim)
		{
			uiShakeAnim.Play();
		}
	}
	#endregion
}
