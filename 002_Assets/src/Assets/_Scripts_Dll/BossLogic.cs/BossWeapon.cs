/*
 * A boss projectile that is first thrown along a two-leg arc, rolls forward with the runners while
 * spinning, bounces off road and bridge surfaces with ever weaker force, and removes itself after
 * LifeTime seconds or once it leaves view. PlayThrowAnim starts the arc, and throwAnimUpdate keeps
 * both ends pinned relative to the player's z so the arc travels with them. A bound drop-tip
 * object is faded and enlarged when the throw lands, and destroyed outright on most other exits.
 * No per-frame work runs while the game is paused.
 */
using UnityEngine;

public class BossWeapon : MonoBehaviour {
    public float DeltaSpeed = 8f;
    public float AngleRate = 150f;

    public int HurtValue = 8;
    public int HPValue = 100;
    public float ExplodeRadius = 3.0f;
	public EFFECT_TYPE BombExplodeEffect = EFFECT_TYPE.EFFECT_BOMB_EXPLODE;
    public EFFECT_TYPE BombBeHitEffect = EFFECT_TYPE.EFFECT_BOMB_BEHIT;
    public AudioClip BombExplodeClip;
    public float LifeTime = 3.5f;
    private float lifeTimer = 0;

	private Renderer _render;

    /// <summary>
    /// Looks the renderer up on trans at every access, so it works only after destroyAnimObj has
    /// pointed trans at the drop tip's grandchild.
    /// </summary>
    private Renderer render
    {
        get
        {
            _render = trans.GetComponent<Renderer>();
            return _render;
        }
    }

    /// <summary>
    /// Counts unpaused frame time; once it reaches LifeTime the weapon and any bound tip are
    /// destroyed.
    /// </summary>
    void lifeManage() {
        if (lifeTimer < LifeTime) {
            lifeTimer += Time.deltaTime;
        }
        else {
            Destroy(gameObject);
            if (dropTipAnimObj != null) {
                Destroy(dropTipAnimObj);
            }
        }
    }

    void explode() {
		GameObject obj = EffectFactory.m_pInstance.CreateEffect(BombExplodeEffect,transform.position,Quaternion.identity, false);
		obj.transform.position = transform.position;
		// The effect is destroyed after one second, independently of the weapon.
		Destroy(obj, 1);
        SoundController.m_pIns.PlaySound(BombExplodeClip, false);
        Destroy(gameObject);
        if (dropTipAnimObj != null) {
            Destroy(dropTipAnimObj);
        }
        hideTipAnim();
    }
    public bool MoveFlag;
    public GameObject CenterPoint;

    private ShowSlider showSlider;

    public void Init() {
        MoveFlag = true;
    }

	void Update () {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        lifeManage();
        throwAnimUpdate();
        // MoveFlag is set just before the check, so the roll runs on every unpaused frame
        // alongside the arc. Speed is the slower of the death and role run speeds times the speed
        // factor, less DeltaSpeed: 10 and 12 with factor 1 give 10 - 8 = 2; while dashing it is
        // 80% of the role speed instead.
        MoveFlag = true;
        if (MoveFlag) {
            float moveSpeed = (DeathControl.m_pIns.m_runSpeed > RoleControl.m_pIns.m_runSpeed ? RoleControl.m_pIns.m_runSpeed : DeathControl.m_pIns.m_runSpeed) *SpeedManager.m_pIns.speed;
            moveSpeed = RoleControl.m_pIns.m_bDash ? RoleControl.m_pIns.getRoleSpeed() * 0.8f : moveSpeed - DeltaSpeed;
            move(moveSpeed, AngleRate);
        }

        if (startHide) {
            hideTipAnim();
        }
	}

    /// <summary>
    /// Moves along world z at _rate units per second and spins around CenterPoint about the
    /// negative x axis at _angleRate degrees per second.
    /// </summary>
    void move(float _rate, float _angleRate) {
        transform.position += new Vector3(0, 0, _rate * Time.deltaTime);
        transform.RotateAround(CenterPoint.transform.position, Vector3.left, _angleRate * Time.deltaTime);
    }

    protected SphereCollider _curCollider = null;
    protected Rigidbody _curRigidbody = null;

    protected SphereCollider curCollider {
        get {
            if (null == _curCollider) {
                _curCollider = GetComponent<SphereCollider>();
            }
            return _curCollider;
        }
    }
    protected Rigidbody curRigidbody {
        get {
            if (null == _curRigidbody) {
                _curRigidbody = GetComponent<Rigidbody>();
            }
            return _curRigidbody;
        }
    }

    int collisionTimes = 0;
    /// <summary>
    /// Road and bridge tags match by substring, death and boss-weapon tags exactly; the latter two
    /// are ignored from then on so the projectile passes through them.
    /// </summary>
    void OnCollisionEnter(Collision _collisionInfo) {
        if (_collisionInfo.collider.tag.Contains(CommonStr.Instance.Road) || _collisionInfo.collider.tag.Contains(CommonStr.Instance.BridgeStr)) {
            int force = computeForce(collisionTimes++);
            if (force > 0) {
                curRigidbody.AddForce(new Vector3(0, 1, -0.1f) * force);
            }
            if (dropTipAnimObj != null) {
                Destroy(dropTipAnimObj);
            }
        } else if (_collisionInfo.collider.CompareTag(CommonStr.Instance.DeathStr)) {
            Physics.IgnoreCollision(_collisionInfo.collider, curCollider);
        } else if (_collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr)) {
            Physics.IgnoreCollision(_collisionInfo.collider, curCollider);
        }
    }

    /// <summary>
    /// Each road hit lowers the bounce by 300000: hits 0 to 3 give 1000000, 700000, 400000 and
    /// 100000; from the fifth hit the result is 0 and no force is added.
    /// </summary>
    int computeForce(int _collisionTimes) {
        int force = 1000000 - _collisionTimes * 300000;
        return force > 0 ? force : 0;
    }

    float oriDeltaZ;
    bool startMove = false;

    public Vector3 OriPos { get; private set; }
    public Vector3 DestPos { get; private set; }
    float sumDeltaZ = 0;
    /// <summary>
    /// The destination is raised by the collider radius so the sphere ends resting on the surface;
    /// oriDeltaZ records how far from the player along z the throw started.
    /// </summary>
    public void PlayThrowAnim(Vector3 _oriPos, Vector3 _destPos) {
        DestPos = _destPos.SetY(_destPos.y + curCollider.radius);
        OriPos = _oriPos;
        startMove = true;
        oriDeltaZ = OriPos.z - RoleControl.m_pIns.transform.position.z;
        sumDeltaZ = 0;
    }

    /// <summary>
    /// The ratio is 1 at the origin and 0 at the destination along z. At 4/9 or more the weapon
    /// heads for a point 1.2 above the origin and 4/9 of the way along, covering three times that
    /// leg per second; then it heads for the destination at five times that leg; past it, it snaps
    /// there and fades the tip. With origin z 0 and destination z 9 the first leg lasts until z
    /// passes 5.
    /// </summary>
    void throwAnimUpdate() {
        if (!startMove) {
            return;
        }
        DestPos = DestPos.SetZ(RoleControl.m_pIns.transform.position.z + BossAttackInfoManager.ZDis);
        OriPos = OriPos.SetZ(RoleControl.m_pIns.transform.position.z + oriDeltaZ + sumDeltaZ);

        float PosHighYOffset = 1.2f;
        // Destinations higher than 1.2 are lifted to 4.5.
        if (DestPos.y > PosHighYOffset) {
            DestPos = DestPos.SetY(4.5f);
        }

        float widthRate = 4f / 9f;
        Vector3 middlePos = new Vector3(OriPos.x + (DestPos.x - OriPos.x) * widthRate, OriPos.y + PosHighYOffset, OriPos.z + (DestPos.z - OriPos.z) * widthRate);
        if ((DestPos.z - transform.position.z)/(DestPos.z - OriPos.z) >= widthRate) {
            Vector3 deltaVec = (middlePos - OriPos) * Time.deltaTime * 3;
            transform.position += deltaVec;
            sumDeltaZ += deltaVec.z;
        } else if ((DestPos.z - transform.position.z) / (DestPos.z - OriPos.z) >= 0) {
            Vector3 deltaVec = (DestPos - middlePos) * Time.deltaTime * 5;
            transform.position += deltaVec;
            sumDeltaZ += deltaVec.z;
        } else {
            transform.position = DestPos;
            startMove = false;
            Init();
            destroyAnimObj();
        }
    }

    GameObject dropTipAnimObj = null;
    public void BindDropTipAnimObj(GameObject _animObj) {
        dropTipAnimObj = _animObj;
    }

    /// <summary>
    /// Starts the tip fade: targets its grandchild renderer, captures the material's _Color where
    /// it has one, and lets Update continue through startHide.
    /// </summary>
    void destroyAnimObj() {
        if (dropTipAnimObj != null) {
            trans = dropTipAnimObj.transform.GetChild(0).GetChild(0);
            if (render.material.HasProperty("_Color")) {
                Col = render.material.GetColor("_Color");
            }
            startHide = true;
            hideTipAnim();
        }
    }

    bool startHide = false;
    Transform trans;
    Color Col;

    /// <summary>
    /// Each frame removes 5*dt of alpha and grows the tip by (7, 9.8, 7) per second; at 60 fps an
    /// opaque tip lasts about 12 frames. If no _Color was captured, Col's alpha is 0 and the tip is
    /// destroyed at once.
    /// </summary>
    void hideTipAnim() {
        if (dropTipAnimObj == null) {
            startHide = false;
            return;
        }
        float delta = Time.deltaTime * 5;
        if (Col.a >= delta) {
            Col.a -= delta;
            if (render.material.HasProperty("_Color")) {
                render.material.SetColor("_Color", Col);
            }
            dropTipAnimObj.transform.localScale += new Vector3(1, 1.4f, 1) * 7 * Time.deltaTime;
        } else {
            startHide = false;
            Destroy(dropTipAnimObj);
        
        }
    }

    /// <summary>
    /// Setting the timer to LifeTime makes the next unpaused Update destroy the weapon.
    /// </summary>
    void OnBecameInvisible() {
        lifeTimer = LifeTime;
        if (dropTipAnimObj != null) {
            Destroy(dropTipAnimObj);
        }
    }
}
