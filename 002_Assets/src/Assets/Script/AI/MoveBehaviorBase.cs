/*
 * Moves a level boss on each frame where the game is unpaused and the boss is alive. Its z stays
 * FOLLOW_DISTANCE ahead of the player. While a lane change or jump is active, y follows a vertical
 * speed that JumpAcc lowers every frame. A lane change lerps x over a fixed time and ends on its
 * timer; a jump ends on falling through groundY. In both cases the end callback fires once.
 */
using UnityEngine;

// 关卡Boss的位移：跑在主角前方固定距离，换道(可带一个小跳)，起跳落地；道 x 为 -2/0/2
public class MoveBehaviorBase
{
    public class MoveState
    {
        public MoveStateType MoveStateType;
    }

    public const float FOLLOW_DISTANCE = 15f;
    /// <summary>
    /// Lane x positions, indexed by the integer value of ROW_TYPE.
    /// </summary>
    private static readonly float[] rowPosX = { -2f, 0f, 2f };

    private Character _character;
    private MoveState _curMoveState = new MoveState();
    private bool _jumping;
    private float _verticalSpeed;
    private float _groundY;
    private float _turnTime;
    private float _turnTimer;
    private float _startX;
    private float _targetX;
    private EventDelegate.Callback _endCallback;

    public float JumpAcc = 30f;

    public Character Character { get { return _character; } }
    public MoveState CurMoveState { get { return _curMoveState; } }
    public ROW_TYPE RowType { get; private set; }
    public bool Isturning { get; private set; }

    public void Init(Character character)
    {
        _character = character;
        _curMoveState.MoveStateType = MoveStateType.MoveStateNone;
        float x = character.transform.position.x;
        // The starting lane is inferred from x with ±1 as the borders, so x 0.8 counts as middle.
        RowType = x < -1f ? ROW_TYPE.LEFT : (x > 1f ? ROW_TYPE.RIGHT : ROW_TYPE.MIDDLE);
        Isturning = false;
        _jumping = false;
        _endCallback = null;
        JumpAcc = 30f;
    }

    public void ChangeState(MoveStateType stateType)
    {
        _curMoveState.MoveStateType = stateType;
        if (stateType == MoveStateType.MoveStateNone)
        {
            Isturning = false;
            _jumping = false;
            _endCallback = null;
        }
    }

    // 换道：time 秒内移到目标道，同时以 jumpSpeed 起跳，到时落在高度 groundY
    public void TriggerTurn(ROW_TYPE rowType, EventDelegate.Callback endCallback = null, float time = 0.2f, float jumpSpeed = 3f, float groundY = 0f)
    {
        _startX = _character.transform.position.x;
        // A boss that cannot change lanes keeps its x and lane but still hops.
        _targetX = _character.LevelBossData.CanChangeRow ? rowPosX[(int)rowType] : _startX;
        if (_character.LevelBossData.CanChangeRow) RowType = rowType;
        _turnTime = time;
        _turnTimer = 0f;
        _verticalSpeed = jumpSpeed;
        _groundY = groundY;
        _endCallback = endCallback;
        Isturning = true;
    }

    public void TriggerTurnRandom(EventDelegate.Callback endCallback, float time, float jumpSpeed, float groundY)
    {
        // Adding 1 or 2 modulo 3 always picks one of the other two lanes: from 2, +1 gives 0 and
        // +2 gives 1.
        int row = (int)RowType + Random.Range(1, 3);
        TriggerTurn((ROW_TYPE)(row % 3), endCallback, time, jumpSpeed, groundY);
    }

    public void Jump(float jumpSpeed, float jumpAcc, EventDelegate.Callback endCallback, float groundY)
    {
        _verticalSpeed = jumpSpeed;
        // This acceleration also applies to later turns until Init sets it back to 30.
        JumpAcc = jumpAcc;
        _groundY = groundY;
        _endCallback = endCallback;
        _jumping = true;
        _character.AnimaCtrl.ChangeState(AnimaStateType.AnimaStateJump);
    }

    public void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || _character.IsDie)
        {
            return;
        }

        float dt = Time.deltaTime;
        Vector3 pos = _character.transform.position;
        pos.z = RoleControl.m_pIns.transform.position.z + FOLLOW_DISTANCE;
        bool landed = false;
        if (Isturning || _jumping)
        {
            // With jumpSpeed 3 and JumpAcc 30, the hop peaks about 0.15 units up at 0.1 s and is
            // back near its starting height at 0.2 s, when the default turn ends.
            _verticalSpeed -= JumpAcc * dt;
            pos.y += _verticalSpeed * dt;
        }
        if (Isturning)
        {
            _turnTimer += dt;
            // Mathf.Lerp clamps t to 0..1, and a zero turn time snaps straight to the target lane.
            pos.x = Mathf.Lerp(_startX, _targetX, _turnTime > 0f ? _turnTimer / _turnTime : 1f);
            if (_turnTimer >= _turnTime)
            {
                // A turn ends on its timer alone and snaps to groundY, which also ends a jump
                // started during it.
                Isturning = false;
                _jumping = false;
                pos.y = _groundY;
                landed = true;
            }
        }
        else if (_jumping && _verticalSpeed < 0f && pos.y <= _groundY)
        {
            // Reached only while falling at or below groundY, so a jump that starts below groundY
            // rises first.
            _jumping = false;
            pos.y = _groundY;
            landed = true;
        }
        _character.transform.position = pos;

        if (landed && _endCallback != null)
        {
            // Cleared before the call so the callback can start a new turn or jump with its own
            // callback.
            EventDelegate.Callback callback = _endCallback;
            _endCallback = null;
            callback();
        }
    }
}
