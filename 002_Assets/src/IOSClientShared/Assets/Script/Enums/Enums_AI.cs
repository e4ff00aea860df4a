using UnityEngine;


#if false // second copy of AnimaStateType: AnimaController.cs holds the one built
public enum AnimaStateType
{
	None,
	AnimaStateJump,				//跳跃
	AnimaStateMove,				//移动
	AnimaStateSkill,			//技能
	AnimaStateDie,				//死亡
	AnimaStateAppear,			//平地
	AnimaStateIdle,				//空闲
	AnimaStateHurt,				//受伤
}
#endif

public enum AIEventType
{
    None,
    AIEventInterval,//时间间隔触发
    AIEventHealth,//少于多少血触发
    AIEventTime,//多久后触发
}

public enum AIEventChineseType
{
    None,
    时间间隔触发,//时间间隔触发
    少于多少血触发,//少于多少血触发
    多久后触发,//多久后触发
}


public enum BossPropertyType
{
    HP = 1,
    RunAwayDistance = 2,//boss追赶的距离
    RunAwayTime = 3,//Boss追赶的时间
}

public enum BossType
{
    Wolf=1,
    Bald,
    Snake,
}

public enum BossWeaponType
{
    Bomb1 = 1,//随机横向+手持跳跃
    Bomb2,//随机横向
    Bomb3,//持续炸弹
    Bomb4,//手持跳跃
    Bomb5,//红黄绿
}
