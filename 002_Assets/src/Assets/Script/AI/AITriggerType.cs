// 关卡Boss AI 触发条件(LevelBossAIConfig.TriggerConditionType)：1 血量跌破 TriggerParam，2 间隔"最小;最大"秒，3 关卡计时到达"秒"或"最小;最大"
public enum AITriggerType
{
    AITriggerHealthLimitCross = 1,
    AITriggerInterval = 2,
    AITriggerTime = 3,
}
