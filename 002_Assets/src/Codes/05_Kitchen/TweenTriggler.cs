/*
 * After Trigger, moves a pooled object along pathPoint from the start point to the end point over
 * Duration seconds, then returns it to the pool path it was given. A negative timer marks the
 * object idle, so Update does nothing between flights.
 */
using UnityEngine;

// 飞行特效（从对象池借出）：从起点飞到终点，到达后还回对象池
public class TweenTriggler : MonoBehaviour
{
    public float Duration = 0.6f;

    protected Vector3 from;
    protected Vector3 to;
    private string poolPath;
    private float timer = -1f;

    public void Trigger(string _poolPath, Vector3 _from, Vector3 _to)
    {
        poolPath = _poolPath;
        from = _from;
        to = _to;
        timer = 0f;
        transform.position = _from;
    }

    protected virtual Vector3 pathPoint(float _t)
    {
        return Vector3.Lerp(from, to, _t);
    }

    void Update()
    {
        if (timer < 0f)
        {
            return;
        }
        timer += Time.deltaTime;
        float t = Mathf.Clamp01(timer / Duration);
        transform.position = pathPoint(t);
        if (t >= 1f)
        {
            timer = -1f;
            PoolManager.Instance.ReturnResource(poolPath, gameObject);
        }
    }
}
