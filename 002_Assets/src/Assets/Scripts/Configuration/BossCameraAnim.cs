/*
 * Tweens a transform to a point near a target, passing elapsed time to an optional per-frame
 * callback until the tween's finish handler, MoveEnd, runs the completion callback and stops the
 * timer.
 */
using UnityEngine;

public class BossCameraAnim : MonoBehaviour {
	Transform _moveTrans;
	Vector3 _targetPos;
	EventDelegate.Callback _callback;
	System.Action<float> _updateCall;
	bool _move = false;
	float _timing = 0f;
	public static BossCameraAnim Instance;
	float _duration;
	void Start() {
		Instance = this;
	}
	
	public void Trigger(Vector3 targetPos, Transform moveTrans, float cameraMVDistance = 1f, float duration = 1f, EventDelegate.Callback callback = null, System.Action<float> updateCall = null){
		_moveTrans = moveTrans;
		_targetPos = targetPos;
		_callback = callback;
		_updateCall = updateCall;
		_duration = duration;
		_timing = 0f;
		_move = true;
		// The end point stops cameraMVDistance short of targetPos, on the side moveTrans starts
		// from: from (0,0,10) toward the origin with distance 1, it ends at (0,0,1).
		TweenPosition tpos = TweenPosition.Begin(_moveTrans.gameObject, duration, _targetPos + (_moveTrans.position - _targetPos).normalized * cameraMVDistance, true);
		tpos.SetOnFinished(MoveEnd);
	}
	
	void Update() {
		if (!_move) return;
		_timing += Time.deltaTime;
		if(_updateCall != null)
			_updateCall(_timing);

	}

	public void MoveEnd() {
		if(_callback != null)
			_callback();
		_move = false;
		_timing = 0f;
	}

}
