using UnityEngine;

// 金币/宝石飞行特效：沿抛物线飞向终点
public class TweenTriggler4Coin : TweenTriggler
{
    public float ArcHeight = 0.3f;

    protected override Vector3 pathPoint(float _t)
    {
        return Vector3.Lerp(from, to, _t) + Vector3.up * (ArcHeight * 4f * _t * (1f - _t));
    }
}
