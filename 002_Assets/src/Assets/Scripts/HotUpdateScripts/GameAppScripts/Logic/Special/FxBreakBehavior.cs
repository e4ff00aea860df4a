/*
 * Adds a sparkle cycle to FxBase. Every Interval seconds of the base timer, it picks a random
 * local position within RangeX and RangeY and restarts the next child of FxPrefabs there, going
 * round-robin. Init hides all children and schedules the first sparkle one Interval after the
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//闪耀特效
public class FxBreakBehavior : FxBase
{
	public List<GameObject> FxPrefabs;				//特效生成数组
	public float Interval = 0;						//闪耀间隔
	public Vector2 RangeX = new Vector2 (0,0);		//x坐标范围
    public Vector2 RangeY = new Vector2(0, 0);		//y坐标范围
	private Vector2 _randomValue;					
	private float _nextTriggerTime;					//下一次播放的时间
    private int _nextFxFlag;

    public override void Init(Transform transParent , string path)
    {
        base.Init(transParent , path);
        foreach (GameObject go in FxPrefabs)
        {
            go.gameObject.SetActive(false);
        }
        _nextFxFlag = 0;
        CalNextTriggerTime();
    }


    public override void Update()
	{
		base.Update();
		if (_timing >= _nextTriggerTime)
		{
			// The position is rolled before Trigger so the child restarts at the new spot.
			RandomPos();
			CalNextTriggerTime();
			Trigger();
		}
	}

	private void Trigger()
	{
		for (int i=0; i<FxPrefabs.Count; i++)
		{
            if (_nextFxFlag == i)
            {
                //不知道为什么设活没用，必须重新setactive
                FxPrefabs[i].gameObject.SetActive(false);
                FxPrefabs[i].gameObject.SetActive(true);
                FxPrefabs[i].transform.localPosition = new Vector3(_randomValue.x, _randomValue.y, FxPrefabs[i].transform.localPosition.z);
            }
		}
		// With three prefabs the index runs 0, 1, 2, 0. FxPrefabs needs at least one entry, since
		// the modulo by Count would divide by zero.
		_nextFxFlag = (_nextFxFlag + 1) % FxPrefabs.Count;
	}

	private void RandomPos()
	{
		float x = UnityEngine.Random.Range(RangeX.x , RangeX.y);
		float y = UnityEngine.Random.Range(RangeY.x , RangeY.y);
		_randomValue = new Vector2(x, y);
	}
		
	private void CalNextTriggerTime()
	{
		// With _timing at 1.2 and Interval at 0.5, the next sparkle is at 1.7; an Interval of 0
		// fires every frame.
		_nextTriggerTime = _timing + Interval;
	}
}
