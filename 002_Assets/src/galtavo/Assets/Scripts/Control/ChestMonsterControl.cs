/*
 * Drives a chest monster that runs forward along three lanes at x = -2, 0 and 2 by moving a
 * CharacterController once per CallUpdate, which an outside caller must invoke. Start and Init
 * park it at Common.ROLE_DEAD_POS hidden and frozen, and SpawnAtPosition shows it 55 units ahead
 * of the player in the middle lane. Each tick it casts a ray ahead to jump low obstacles or change
 * lane before tall ones, applies gravity while airborne, and pulls x back toward its lane. A timer
 * forces a lane change after timeLength seconds, and canSlider can block a sideways move.
 */
using UnityEngine;
using System;

public class ChestMonsterControl : MonoBehaviour {
    /// <summary>
    /// Seconds the switch counter must reach before callSwitch starts a lane change; jumpLogic sets
    /// the counter straight to this value to force an immediate switch.
    /// </summary>
    private static readonly float timeLength = 5f;

    public float RunSpeed = 14f;

    //此时它的方向，它的方向也和它正在跑的轨道有关
    private Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Bounce speed in OnTriggerEnter works out to sqrt(2 * gravity * height), so the monster
    /// reaches the trick's height under this gravity.
    /// </summary>
    private float gravity = 30f;
    private float verticalSpeed;

    public ROW_TYPE CurRunWay;

    private CharacterController controller;
    private CollisionFlags collisionFlags;

    private ChestMonsterLogicManager curChestMonsterManager;

    private bool isGamePause = false;

    /// <summary>
    /// True while parked and hidden; CallUpdate does nothing until SpawnAtPosition clears it.
    /// </summary>
    private bool freeze = true;

    private Collider _curCollider = null;

    /// <summary>
    /// Distance under which correct snaps x onto the lane instead of lerping further.
    /// </summary>
    private float deltaCondition = 0.00001f;

    //-------------------------------记录切换轨道的时间
    private float timeCounter4SwitchWay;
    /// <summary>
    /// Set while a lane change is mid-lerp so correct does not pull the monster back toward the old
    /// lane.
    /// </summary>
    private bool inSwitchWay;

    /// <summary>
    /// From the middle lane, 1 means go left and any other value right; it starts at 1 and is
    /// re-rolled to 0 or 1 each time the middle lane is reached again.
    /// </summary>
    private int Pro = 1;


    // Use this for initialization
    void Start() {
        controller = (CharacterController)GetComponent(typeof(CharacterController));

        reset();
    }

    public void Init(ChestMonsterLogicManager _chestMonsterManagerLogic) {
        curChestMonsterManager = _chestMonsterManagerLogic;

        reset();
    }

    private void reset() {

        transform.position = Common.ROLE_DEAD_POS;

        //初始状态就在中间轨道
        CurRunWay = ROW_TYPE.MIDDLE;

        timeCounter4SwitchWay = 0;

        transform.localRotation = Quaternion.identity;
        // Recomputed after the rotation reset so forward motion follows the reset orientation.
        moveDirection = transform.TransformDirection(Vector3.forward);

        freeze = true;
        // 默认不可视
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Parks and hides like reset but keeps the current lane and switch timer.
    /// </summary>
    public void MoveToFarAway() {
        transform.position = Common.ROLE_DEAD_POS;

        freeze = true;
        // 移开 不可视
        gameObject.SetActive(false);

    }



    //出现在相应位置
    public void SpawnAtPosition() {


        gameObject.SetActive(true);
        freeze = false;

        RoadID _roadID = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
        RoadInfo _curRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(_roadID);

        // Placed 0.5 up and 55 ahead in z of the player, then x is forced to 0 to match the middle
        // lane set below.
        transform.position = RoleControl.m_pIns.transform.position + new Vector3(0, 0.5f, 55);

        transform.position = transform.position.SetX(0);

        CurRunWay = ROW_TYPE.MIDDLE;

        moveDirection = transform.forward;

        transform.position += new Vector3(0, Common.CorrectHeight(_curRoadInfo.m_shapeType), 0);

        // Casts down 20 units from y = 10; if it lands on a bridge, car or flower car tag, the
        // monster is lifted to the hit point plus the controller height so it spawns on top.
        Ray _ray = new Ray(new Vector3(transform.position.x, 10, transform.position.z), new Vector3(0, -1, 0));
        RaycastHit _hit;
        bool _result = Physics.Raycast(_ray, out _hit, 20);

        string _tag = _result ? _hit.collider.gameObject.tag : string.Empty;
        bool _CollideWithABlock = false;
        if (_tag.StartsWith(CommonStr.Instance.BridgeStr) || _tag.StartsWith(CommonStr.Instance.CarStr) || _tag.StartsWith(CommonStr.Instance.FlowerCarStr)) {
            _CollideWithABlock = true;
        }

        if (_CollideWithABlock) {
            transform.position = new Vector3(transform.position.x,
                                             _hit.point.y + controller.height,
                                             transform.position.z);
        }
    }


    public void PauseGame(bool _state) {
        isGamePause = _state;
    }

    /// <summary>
    /// Order matters: jumpLogic may set verticalSpeed before the move, callSwitch runs after the
    /// move, gravity only applies when the move touched nothing, and correct runs last so lane
    /// snapping sees the final position.
    /// </summary>
    public void CallUpdate() {
        if (isGamePause) {
            return;
        }

        if (ChestMonsterLogic.ChestDead) {
            return;
        }

        if (freeze) {
            return;
        }

        if (curChestMonsterManager != null) {
            // Keeps the controller's capsule centred on the logic's Root as that child moves.
            controller.center = curChestMonsterManager.CurChestMonsterLogic.Root.localPosition;
        }

        jumpLogic();

        // Below y = 0.5 vertical speed is zeroed, which also cancels a jump set by jumpLogic
        // earlier this tick.
        if (transform.position.y < 0.5f) {
            verticalSpeed = 0;
        }

        // Example: RunSpeed 14, speed multiplier 1, verticalSpeed 0 and forward (0,0,1) give 14
        // units per second, or 0.28 units for a 0.02 s frame.
        Vector3 _oldMoveDirection = moveDirection * RunSpeed * SpeedManager.m_pIns.speed + new Vector3(0, verticalSpeed, 0);
        _oldMoveDirection *= Time.deltaTime;
        collisionFlags = controller.Move(_oldMoveDirection);

        callSwitch();

        // A side or top contact while airborne sets flags, so gravity is skipped for that tick.
        if (collisionFlags == CollisionFlags.None) {
            //当处于空中是受到重力加速度
            ApplyGravity();
        }

        // 修正最终位置
        correct();
    }

    /// <summary>
    /// 是否着陆
    /// </summary>
    /// <returns></returns>
    public bool IsGrounded() {
        // Reads the Below bit from the flags of the last Move.
        return (collisionFlags & CollisionFlags.Below) != 0;
    }

    #region 垂直方向速度
    private void ApplyGravity() {
        if (IsGrounded()) {
            verticalSpeed = 0;
        } else {
            verticalSpeed -= gravity * Time.deltaTime;
        }
    }
    #endregion

    //----------------------------------------跳跃处理
    private void jumpLogic() {
        // Look-ahead length scales with speed: 14 * 1 * 0.65 = 9.1 units.
        if (RunSpeed <= 0) {
            return;
        }

        // Ray starts 0.4 below the position and points along world +z.
        Ray _ray = new Ray(new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z), new Vector3(0, 0, 1));
        RaycastHit[] result = Physics.RaycastAll(_ray, RunSpeed * SpeedManager.m_pIns.speed * 0.65f);

        foreach (RaycastHit _hit in result) {
            //铁藤子
            if (_hit.collider.gameObject.CompareTag("Tuteng")) {
                timeCounter4SwitchWay = timeLength;

                callSwitch();

                return;
            }
            string _tag = _hit.collider.gameObject.tag;
            // Only the first matching hit is handled; Unity gives RaycastAll results in no
            // guaranteed order.
            if (!_tag.Contains(CommonStr.Instance.BridgeStr) && Singleton<GameRunningInfo>.Instance.Contains(_tag)) {
                Bounds _bounds = _hit.collider.bounds;
                float _height = _bounds.size.y;

                // Obstacles taller than 3.5 force a lane change; lower ones are jumped with 0.3 of
                // clearance, so a 2-unit block asks for a 2.3-unit jump.
                if (_height > 3.5f) {
                    timeCounter4SwitchWay = timeLength;
                    callSwitch();
                } else {
                    verticalSpeed = Common.CalculateJumpVerticalSpeed(_height + 0.3f, gravity);
                    curChestMonsterManager.CurChestMonsterLogic.SwitchAnimPlay("Jump");
                }


                return;
            }
        }
    }

    //----------------------------------------切换轨道超时处理
    private void callSwitch() {
        // Once the counter reaches timeLength it stops counting and switchRunWay runs every tick
        // until it finishes the move and zeroes the counter; a switch forced from jumpLogic gets
        // two lerp steps that tick, because CallUpdate calls this again.
        if (timeCounter4SwitchWay >= timeLength) {
            switchRunWay(-1);
            return;
        } else {
            timeCounter4SwitchWay += Time.deltaTime;
        }
    }

    //----------------------------------------修正最终位置
    private void correct() {
        if (inSwitchWay)
            return;

        if (CurRunWay == ROW_TYPE.LEFT) {
            if (Mathf.Abs(transform.position.x + 2) > deltaCondition) {
                smothMove(-2);
            } else {
                transform.position = transform.position.SetX(-2);
            }
        } else if (CurRunWay == ROW_TYPE.RIGHT) {

            if (Mathf.Abs(transform.position.x - 2) > deltaCondition) {
                smothMove(2);
            } else {
                transform.position = transform.position.SetX(2);
            }
        } else {
            if (Mathf.Abs(transform.position.x) > deltaCondition) {
                smothMove(0);
            } else {
                transform.position = transform.position.SetX(0);
            }
        }
    }

    //----------------------------------------切换轨道，通用处理
    //--------------------------------随机切换，进来单位数小于0时用随机数判定
    private void switchRunWay(int _pro = -1) {

        // A switch counts as done within 0.1 of the target, then x snaps exactly.
        float _offset = 0.1f;

        if (CurRunWay == ROW_TYPE.MIDDLE) {
            if (_pro != -1) {
                Pro = _pro;
            }

            if (Pro == 1) {
                // Returning when blocked leaves the counter at timeLength, so the switch is
                // retried next tick.
                bool _canSlider = canSlider(new Vector3(-1, 0, 0));
                if (!_canSlider) {
                    return;
                }

                //目标没有达成时切换状态
                if (transform.position.x > -2 && Mathf.Abs(transform.position.x + 2) > _offset) {
                    //目标未达成，此时还在切换轨道的过程中
                    inSwitchWay = true;

                    smothMove(-2);
                } else {
                    // Example: at 60 fps each lerp covers about 8.3% of the remaining gap, so
                    // moving from 0 to -2 falls within 0.1 after about 35 ticks.
                    inSwitchWay = false;
                    //左中间边界，改变状态
                    CurRunWay = ROW_TYPE.LEFT;

                    timeCounter4SwitchWay = 0;

                    transform.position = transform.position.SetX(-2);
                }
            } else {
                bool _canSlider = canSlider(new Vector3(1, 0, 0));
                if (!_canSlider) {
                    return;
                }

                if (transform.position.x < 2 && Mathf.Abs(transform.position.x - 2) > _offset) {
                    //目标未达成，此时还在切换轨道的过程中
                    inSwitchWay = true;
                    smothMove(2);
                } else {
                    inSwitchWay = false;
                    //右中间边界，改变状态
                    CurRunWay = ROW_TYPE.RIGHT;

                    timeCounter4SwitchWay = 0;
                    transform.position = transform.position.SetX(2);
                }
            }
            //-----------------以上是中间轨道的判断--------------------
        } else if (CurRunWay == ROW_TYPE.LEFT) {
            bool _canSlider = canSlider(new Vector3(1, 0, 0));
            if (!_canSlider) {
                return;
            }

            //目标未达成，此时还在切换轨道的过程中
            if (transform.position.x < 0 && Mathf.Abs(transform.position.x) > _offset) {
                inSwitchWay = true;
                smothMove(0);
            } else {
                inSwitchWay = false;

                CurRunWay = ROW_TYPE.MIDDLE;

                timeCounter4SwitchWay = 0;
                transform.position = transform.position.SetX(0);
                // Re-rolled here so the next switch out of the middle picks left or right at
                // random.
                Pro = UnityEngine.Random.Range(0, 2);
            }
        } else {


            bool _canSlider = canSlider(new Vector3(-1, 0, 0));
            if (!_canSlider) {
                return;
            }

            //目标未达成，此时还在切换轨道的过程中
            if (transform.position.x > 0 && Mathf.Abs(transform.position.x) > _offset) {
                inSwitchWay = true;
                smothMove(0);
            } else {
                inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;

                timeCounter4SwitchWay = 0;
                transform.position = transform.position.SetX(0);
                Pro = UnityEngine.Random.Range(0, 2);
            }
        }
    }

    //平滑移动
    private void smothMove(float _x) {
        // Moves a fraction deltaTime * 5 of the remaining gap each call; Vector3.Lerp clamps that
        // fraction to 1, so frames of 0.2 s or longer land on the target at once.
        float _speed = 5;
        Vector3 _targetPostion = new Vector3(_x, transform.position.y, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, _targetPostion, Time.deltaTime * _speed);
    }

    /// <summary>
    /// Casts 2 units sideways and returns false as soon as RoleControl.CanSlider accepts any hit's
    /// tag; no hits means true.
    /// </summary>
    private bool canSlider(Vector3 _direction) {
        Vector3 _centerPos = transform.position;

        Ray _ray = new Ray(_centerPos, _direction);
        RaycastHit[] results = Physics.RaycastAll(_ray, 2f);

        for (int i = 0; i < results.Length; i++) {
            if (RoleControl.m_pIns.CanSlider(results[i].collider.gameObject.tag)) {
                return false;
            }
        }


        return true;
    }

    /// <summary>
    /// Looks for BounceTrick on the collider, then its parent; e.g. YHeight 5 with gravity 30 gives
    /// sqrt(300), about 17.3 upward.
    /// </summary>
    private void OnTriggerEnter(Collider clder) {
        if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr)) {

            BounceTrick _bounceTrick = clder.transform.GetComponent<BounceTrick>();
            if (null == _bounceTrick && clder.transform.parent != null) {
                _bounceTrick = clder.transform.parent.GetComponent<BounceTrick>();
            }
            Animation _anim = clder.gameObject.GetComponentInChildren<Animation>();
            if (_anim != null)
                _anim.Play();


            var targetHeight = _bounceTrick.YHeight;
            verticalSpeed = Mathf.Sqrt(2f * targetHeight / gravity) * gravity;
        }
    }


    private void OnControllerColliderHit(ControllerColliderHit _collider) {
        // Toggling the controller off and back on when it hits a weapon-tagged collider.
        if (_collider.collider.CompareTag(CommonStr.Instance.WeaponStr)) {
            DeactiveController();
            ActiveController();
        }

        if (_collider.gameObject.CompareTag(CommonStr.Instance.BossWeaponStr)) {
            // Ignoring the pair stops later Move calls from being blocked by boss weapons,
            // TriggerEnter-prefixed objects and speed or bounce tricks.
            Physics.IgnoreCollision(_collider.collider, curCollider);
            return;
        }

        string _tag = _collider.gameObject.tag;

        if (_tag.StartsWith("TriggerEnter")) {
            Physics.IgnoreCollision(_collider.collider, curCollider);
        } else if (_tag.StartsWith(CommonStr.Instance.BounceTrickStr) ||
            _tag.StartsWith(CommonStr.Instance.AccelerateTrickStr) ||
            _tag.StartsWith(CommonStr.Instance.DecelerateTrickStr)) {
            Physics.IgnoreCollision(_collider.collider, curCollider);
        }

    }


    /// <summary>
    /// Fetches this object's Collider on first use and caches it.
    /// </summary>
    protected Collider curCollider {
        get {
            if (null == _curCollider) {
                _curCollider = GetComponent<Collider>();
            }

            return _curCollider;
        }
    }

    public void ActiveController() {
        // Null-checked because controller is only assigned in Start.
        if (controller != null)
            controller.enabled = true;
    }

    public void DeactiveController() {
        if (controller != null)
            controller.enabled = false;
    }
}
