/*
 * Places each object of a batch at its target position at once and finishes its appearance
 * immediately.
 */
using UnityEngine;

public class SkillBheaviorSummonAppearNone : SkillBheaviorSummonAppearBase
{
    public override void CreateSummon()
    {
        // Needed because otherwise the loop would reprocess the last batch, which is still held in
        // _obj, every frame.
        if (_curCount >= _behavior.SummonParam.SummonCount)
        {
            return;
        }

        base.CreateSummon();

        for (int i = 0; i < _obj.Count; i++)
        {
            _obj[i].transform.localPosition = new Vector3(_posX[i] - _behavior.SkillCtrl.Character.Position.x,
                                        _behavior.SummonParam.PosY,
                                        _behavior.SummonParam.PosZ);
            SummonAppearEnd(_obj[i]);
        }
    }
}
