/*
 * Ends the summon behavior as soon as it is triggered, creating nothing.
 */
using UnityEngine;

public class SkillBheaviorSummonAppearScale : SkillBheaviorSummonAppearBase
{
    public override void Trigger(SkillBehaviorSummon behavior)
    {
        base.Trigger(behavior);
        End();
    }
}
