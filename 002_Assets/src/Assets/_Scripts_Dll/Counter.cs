/*
 * A serializable timer that accumulates time toward a threshold while running; callers start it,
 * feed it deltas through Update and compare CounterObj with Condition.
 */
using UnityEngine;
using System;
[Serializable]
public class Counter {
    // 触发条件
    [SerializeField]
    private float condition;
    [SerializeField]
    private float counterObj;

    public Counter(float _condition = 0) {
        Condition = _condition;
        CounterObj = 0;
    }

    public float Condition {
        get {
            return condition;
        }
        private set {
            condition = value;
        }
    }

    public float CounterObj {
        get {
            return counterObj;
        }
        set {
            counterObj = value;
        }
    }

    /// <summary>
    /// True while running: StartCount and ResumeCount set it, and Update clears it once CounterObj
    /// exceeds Condition.
    /// </summary>
    public bool CountEnd { get; private set; }

    public void StartCount() {
        CountEnd = true;
    }

    public void StopCount() {
        CounterObj = 0;
        CountEnd = false;
    }

    public void PauseCount() {
        CountEnd = false;
    }

    public void ResumeCount() {
        CountEnd = true;
    }

    public void Update(float _delta) {
        if (!CountEnd) {
            return;
        }
        CounterObj += _delta;
        if (CounterObj > Condition) {
            CountEnd = false;
        }
    }

    /// <summary>
    /// Unlike StopCount, this leaves the running state unchanged.
    /// </summary>
    public void Reset(float _condition) {
        Condition = _condition;
        CounterObj = 0;
    }
}
