/*
 * Handles uniform deceleration over a set distance. Init picks a = v0²/(2d) so the speed reaches
 * zero at d; for example v0 4 and d 8 give a = 1, a 4-second stop. Each Update returns the current
 * speed and adds one frame of distance and time. It returns 0 once the speed or the distance runs
 * out.
 */
using UnityEngine;

/// <summary>
/// 减速处理
/// </summary>
public class SlowDown
{
    //减速加速度
    private float slowRate;

    //初始运动速度
    private float initSpeed;

    //减速平移的初始位置和目的位置间的距离
    private float disLength;

    //计时算
    private float timeCount;

    //计算从发生减速后到目前时刻位移的总和
    private float sumDis;

    public SlowDown(float _disLength, float _initSpeed)
    {
        Init(_disLength, _initSpeed);
    }

    public void Init(float _disLength, float _initSpeed)
    {
        disLength = _disLength;
        initSpeed = _initSpeed;

        slowRate = (_initSpeed*_initSpeed)/(2*_disLength);
        timeCount = 0f;
        sumDis = 0f;
    }

    public float Update()
    {
        //v = v0 - a * t
        float currSpeed = initSpeed - timeCount*slowRate;
        //减速运动的内容判断
        if (sumDis >= disLength || currSpeed <= 0)
        {
            currSpeed = 0f;
            return currSpeed;
        }

        //计算平移
        sumDis += Time.deltaTime*(currSpeed);
        timeCount += Time.deltaTime;

        return currSpeed;
    }
}
