/*
 * Slides each object of a batch from the start coordinates to its target over AppearTime and
 * finishes the appearance when the tween ends.
 */
using UnityEngine;

public class SkillBheaviorSummonAppearPos : SkillBheaviorSummonAppearBase
{
    public override void CreateSummon()
    {
        if (_curCount >= _behavior.SummonParam.SummonCount)
        {
            return;
        }

        base.CreateSummon();

   
        for (int i = 0; i < _obj.Count; i++)
        {
            GameObject obj = _obj[i];
            obj.transform.localPosition = new Vector3(_behavior.SummonParam.StartValue1 - _behavior.SkillCtrl.Character.Position.x,
                                        _behavior.SummonParam.StartValue2,
                                        _behavior.SummonParam.StartValue3);
            float time = _behavior.SummonParam.AppearTime;

            // Skips the tween and finishes at once when start and target match exactly or when
            // AppearTime is zero or less. A random x from a "min|max" PosX rarely equals
            // StartValue1.
            if ( (_posX[i] == _behavior.SummonParam.StartValue1 && _behavior.SummonParam.PosY == _behavior.SummonParam.StartValue2 && _behavior.SummonParam.PosZ == _behavior.SummonParam.StartValue3) || time <= 0.0f)
            {
                SummonAppearEnd(obj);
            }
            else
            {
                TweenPosition tweenPosition = TweenPosition.Begin(obj, time, new Vector3(_posX[i] - _behavior.SkillCtrl.Character.Position.x,
                    _behavior.SummonParam.PosY,
                    _behavior.SummonParam.PosZ), false);

                // The tween follows Time.timeScale. obj is declared inside the loop, so each
                // callback captures its own object.
                tweenPosition.ignoreTimeScale = false;
                tweenPosition.SetOnFinished(delegate()
                    {
                        SummonAppearEnd(obj);
                    }
                );
            }
        }
    }
}
