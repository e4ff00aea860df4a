/*
 * Plays the clip named by horns_Anim on the assigned Animation, and does nothing if none is
 * assigned.
 */
using UnityEngine;

public class LevelFinishAnim : MonoBehaviour
{

	#region 变量
	[SerializeField] private Animation levelfinishAnim;						//奖励牌子动画
	private string horns_Anim = "LevelFinish_Horns_Anim";					//牌子动画名字
	#endregion


	#region 事件
	public void PlayHornsAnim()
	{
		if(null != levelfinishAnim)
		{
			levelfinishAnim.Play(horns_Anim);
		}	
	}
	#endregion
}
