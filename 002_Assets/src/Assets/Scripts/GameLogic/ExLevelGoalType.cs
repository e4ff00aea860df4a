using UnityEngine;

/// <summary>
/// Each test compares the enum's integer value against inclusive bounds, so renumbering
/// LEVEL_GOAL_TYPE changes which category a goal falls in.
/// </summary>
public static class ExLevelGoalType {

    /// <summary>检查是否为收集数量任务类型</summary>
    /// <returns><c>true</c> 该任务是收集数量任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsNum(this LEVEL_GOAL_TYPE _type) {
        return (((int)_type >= 1) && ((int)_type <= 10));
    }

    /// <summary>检查是否为怪物攻击任务类型</summary>
    /// <returns><c>true</c> 该任务是怪物攻击任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsMonster(this LEVEL_GOAL_TYPE _type) {
        return (((int)_type >= 22) && ((int)_type <= 27));
    }

    /// <summary>检查是否为收集水果任务类型</summary>
    /// <returns><c>true</c> 该任务是收集水果任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsFruit(this LEVEL_GOAL_TYPE _type) {
        return (((int)_type >= 501) && ((int)_type <= 510));
    }

    /// <summary>检查是否为收集食材任务类型</summary>
    /// <returns><c>true</c> 该任务是收集食材任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsFoodMaterial(this LEVEL_GOAL_TYPE _type) {
        return (((int)_type >= 501) && ((int)_type <= 510));
    }

    /// <summary>检查是否为Boss任务类型</summary>
    /// <returns><c>true</c> 该任务是Boss任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsBoss(this LEVEL_GOAL_TYPE _type) {
        // Boss types 38–41 also lie in the time-counted range 38–49, so a boss goal starts the
        // level timer.
        return (((int)_type >= 38) && ((int)_type <= 41));
    }

    /// <summary>检查是否为NPC任务类型</summary>
    /// <returns><c>true</c> 该任务是NPC任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsNpc(this LEVEL_GOAL_TYPE _type) {
        // Types 42–49 are both NPC and time-counted.
        return (((int)_type >= 42) && ((int)_type <= 57));
    }

    /// <summary>检查是否为时间计量型任务</summary>
    /// <returns><c>true</c> 该任务是时间计量型任务; 否则为<c>false</c></returns>
    /// <param name="_type">任务类型参数</param>
    public static bool IsTimeCountType(this LEVEL_GOAL_TYPE _type) {
        return (((int)_type >= 38) && ((int)_type <= 49));
    }

}
