using Object = System.Object; 

/// <summary>
/// Values 0 to 7 are contiguous, and ACTION_NONE is also the default of an unset field.
/// </summary>
public enum ROLE_ACTION
{
    ACTION_NONE = 0,            //什么都不做
    ACTION_JUMP = 1,            //跳跃
    ACTION_TURN_LEFT = 2,       //向左转弯
    ACTION_TURN_RIGHT = 3,      //向右转弯
    ACTION_ATTACK = 4,          //攻击
    ACTION_MOVE_LEFT = 5,      //侧移，视2和3先后按下的判断
    ACTION_MOVE_RIGHT = 6,     //侧移
    ACTION_DOWN = 7,            //下滑
}
