/*
 * Runs one collectible coin. Each LateUpdate, while the coin is visible and the game is unpaused,
 * it picks the nearest collector from the player role, PK or level NPCs and an active chest
 * monster, then spins and checks for pickup. If the collector has a magnet and is within sorb
 * range, the coin reparents to it and slides toward it; close contact calls PickCoin, which
 * credits the collector and starts a fly-out animation under Root. While flying, LateUpdate only
 * runs animUpdate, and OnBecameInvisible later recycles the coin through MySceneManager. OnEnable
 * and OnDisable keep DeathControl's ObstacleLst in step with enabled coins.
 */
using UnityEngine;
using System.Collections.Generic;


public class Coin : MonoBehaviour
{
    /// <summary>
    /// Degrees per second the coin tumbles about its local x axis during the fly-out animation.
    /// </summary>
    public static float FLY_ROTATE_SPEED = 1000;

    /// <summary>
    /// Squared sorb radius, compared against a squared horizontal distance to avoid a square root;
    /// a radius of 4 would give 16.
    /// </summary>
    private static float _sorbDistance = Common.COIN_SORB_DIS * Common.COIN_SORB_DIS;

    /// <summary>
    /// Delay passed to RecycleEffectObj for the pickup effect spawned by PickCoin.
    /// </summary>
    public float LiftTime=0.2f;
    /// <summary>
    /// Accumulated spin angle in degrees, advanced each frame and combined with m_BaseRotate.
    /// </summary>
    private float m_AngleY;
    public int m_CoinValue;
    private float m_RotateSpeed = 180;
    private Quaternion m_BaseRotate = Quaternion.identity;
    /// <summary>
    /// Coin_Wait until a magnet pulls the coin in, then Coin_Sorb; PickCoin and OnBecameInvisible
    /// set it back to Coin_Wait.
    /// </summary>
    private CoinState m_State = CoinState.Coin_Wait;
    /// <summary>
    /// Local-space fly-out direction, normalized in Awake so m_Speed is in units per second.
    /// </summary>
    public Vector3 m_Dir = new Vector3(-0.5f, 0.8f, -0.3f);
    public float m_Speed = 10;
    /// <summary>
    /// Current collector chosen in LateUpdate; OnBecameVisible resets it to the player role.
    /// </summary>
    private GameObject m_pPlayer;
    private Vector3 oriScale;
    /// <summary>
    /// True while the nearest collector is the chest monster; selects the chest branch of PickCoin.
    /// </summary>
    private bool chestState;
    private bool activeState;
    /// <summary>
    /// Set once a magnet has reparented the coin to a collector, so that becoming invisible
    /// recycles it.
    /// </summary>
    private bool needRecycleState;
    /// <summary>
    /// Index of the next m_StartPos entry used by addOneCoin, wrapping from 4 back to 0.
    /// </summary>
    private int posIndex;
    /// <summary>
    /// Parent for the fly-out animation: the CoinAnim transform for the player role, or the NPC's
    /// own transform for an NPC.
    /// </summary>
    public Transform Root;
    /// <summary>
    /// Start offsets under Root for successive fly-outs, used in turn so consecutive coins begin at
    /// different spots.
    /// </summary>
    private static Vector3[] m_StartPos = 
    {
        new Vector3(-0.6f,1,3.5f),
        new Vector3(-0.8f,1.2f,3.5f),
        new Vector3(-0.4f,0.8f,3.5f),
        new Vector3(-0.8f,0.8f,3.5f),
        new Vector3(-0.4f,1.2f,3.5f),
    };
    /// <summary>
    /// True from pickup until recycle; while set, LateUpdate only animates the fly-out.
    /// </summary>
    private bool startAnimState;
    private bool roleSelfState = true;
    /// <summary>
    /// Captures the starting scale and rotation so reset and OnBecameInvisible can restore them,
    /// and defaults the collector to the player role.
    /// </summary>
    void Awake()
    {
        oriScale = transform.localScale;
        m_BaseRotate = transform.localRotation;
        m_pPlayer = RoleControl.m_pIns.gameObject;
        m_Dir.Normalize();
        Root = CoinAnim.m_pIns.transform;
    }

    void Start()
    {
        transform.localRotation = m_BaseRotate;
        startAnimState = false;
        posIndex = 0;
        needRecycleState = false;
    }

    /// <summary>
    /// Pairs with OnDisable so the obstacle list holds each coin only while it is enabled.
    /// </summary>
    protected void OnEnable()
    {
        DeathControl.m_pIns.ObstacleLst.Add(this.gameObject);
    }

    protected void OnDisable()
    {
        DeathControl.m_pIns.ObstacleLst.Remove(this.gameObject);
    }

    /// <summary>
    /// C# % keeps the sign, so 370 becomes 10 and -30 stays -30.
    /// </summary>
    public void SetAngle(float angle)
    {
        m_AngleY = angle % 360;
    }

    void LateUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        if (!activeState)
        {
            return;
        }
        if (startAnimState)
        {
            animUpdate();
            return;
        }
        // Starts above any real distance, so the first eligible candidate always wins.
        float tempdis = int.MaxValue;

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            for (int i = 0; i < PKLogic.m_pIns.NPCLst.Count; i++)
            {
                PKCurNPC pNPC = PKLogic.m_pIns.NPCLst[i];

                if (pNPC.NPC4ThisTurn == null || !pNPC.NPC4ThisTurn.activeSelf)
                {
                    continue;
                }
                float dis = 0;
                // A collector in Titan form is measured from a point 3.5 units above its position.
                if (pNPC.NPC4ThisTurn.GetComponent<PKControl>().BeInTitan)
                {
                    dis = Vector3.Distance(pNPC.NPC4ThisTurn.transform.position + new Vector3(0f, 3.5f, 0f), this.transform.position);
                }
                else
                {
                    dis = Vector3.Distance(pNPC.NPC4ThisTurn.transform.position, this.transform.position);
                }
                if (dis < tempdis)
                {
                    m_pPlayer = pNPC.NPC4ThisTurn;
                    Root = m_pPlayer.transform;
                    tempdis = dis;
                    roleSelfState = false;
                }
            }
            float disPI = 0;
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                disPI = Vector3.Distance(RoleControl.m_pIns.transform.position + new Vector3(0f, 3.5f, 0f), this.transform.position);
            }
            else
            {
                disPI = Vector3.Distance(RoleControl.m_pIns.transform.position, this.transform.position);
            }

            // The comparison is strict, so at equal distance the NPC already chosen stays the
            // collector.
            if (disPI < tempdis)
            {
                roleSelfState = true;

                m_pPlayer = RoleControl.m_pIns.gameObject;
                Root = CoinAnim.m_pIns.transform;
            }
        }
        else if (Singleton<GameModeControl>.Instance.IsInLevelMode() && Singleton<LevelNPCLogic>.Instance.CurNPCObj != null)
        {
            float dis = 0;

            if (Singleton<LevelNPCLogic>.Instance.CurNPCControl.BeInTitan)
            {
                dis = Vector3.Distance(Singleton<LevelNPCLogic>.Instance.CurNPCObj.NPC4ThisTurn.transform.position + new Vector3(0f, 3.5f, 0f), this.transform.position);
            }
            else
            {
                dis = Vector3.Distance(Singleton<LevelNPCLogic>.Instance.CurNPCObj.NPC4ThisTurn.transform.position, this.transform.position);
            }
            float disPI = 0;
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                disPI = Vector3.Distance(RoleControl.m_pIns.transform.position + new Vector3(0f, 3.5f, 0f), this.transform.position);
            }
            else
            {
                disPI = Vector3.Distance(RoleControl.m_pIns.transform.position, this.transform.position);
            }
            // A tie again goes to the NPC.
            if (disPI < dis)
            {
                roleSelfState = true;
                m_pPlayer = RoleControl.m_pIns.gameObject;
                Root = CoinAnim.m_pIns.transform;
            }
            else
            {
                m_pPlayer = Singleton<LevelNPCLogic>.Instance.CurNPCObj.NPC4ThisTurn;
                Root = m_pPlayer.transform;
                roleSelfState = false;
            }
        }
        else
        {
            // The chest monster only competes while it collects coins and is neither dismissed nor
            // dead; its distance is measured from the manager's transform.
            if (ChestMonsterLogicManager.m_pIns != null && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.DestCollectTypeHasCoin() && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState!=ChestMonsterState.Dismiss && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState!=ChestMonsterState.Dead)
            {
                float dis = 0;

                dis = Vector3.Distance(ChestMonsterLogicManager.m_pIns.transform.position, this.transform.position);
                
                if (dis < tempdis)
                {
                    roleSelfState = false;

                    chestState = true;
                    m_pPlayer = ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.gameObject;
                    tempdis = dis;
                }
            }
            else
            {
                chestState = false;
            }

            float disPIAll = 0;
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                disPIAll = Vector3.Distance(RoleControl.m_pIns.transform.position + new Vector3(0f, 3.5f, 0f), this.transform.position);
            }
            else
            {
                disPIAll = Vector3.Distance(RoleControl.m_pIns.transform.position, this.transform.position);
            }
            if (disPIAll < tempdis)
            {
                roleSelfState = true;
                chestState = false;

                m_pPlayer = RoleControl.m_pIns.gameObject;
                Root = CoinAnim.m_pIns.transform;
            }
        }

        // A coin more than 35 units from the collector neither spins nor gets picked up this
        // frame.
        if (Vector3.Distance(m_pPlayer.transform.position, transform.position) > 35)
        {
            return;
        }
        // At the 180 degrees per second default and 60 frames per second, this adds 3 degrees per
        // frame; the spin is applied before the base rotation.
        float dCache = m_RotateSpeed * Time.deltaTime;
        m_AngleY += dCache;
        Quaternion qCache = Quaternion.AngleAxis(m_AngleY, Vector3.up);
        transform.localRotation = qCache * m_BaseRotate;
        // A collector 10 or more units above the coin cannot pick it up this frame.
        if (m_pPlayer.transform.position.y - gameObject.transform.position.y >= 10f)
        {
            return;
        }
        // Only an NPC collector needs its PKControl, for the magnet and Titan checks.
        PKControl pn = null;
        if (!roleSelfState && !chestState)
        {
            pn = (PKControl)m_pPlayer.GetComponent(typeof(PKControl));
        }
        if (m_State == CoinState.Coin_Wait)
        {
            if ((roleSelfState && RoleRunLogic.m_pIns.BeSorbCoin()) || (!roleSelfState && pn != null && pn.BeSorbCoin() && !chestState))
            {
                // Heights are zeroed so the magnet range is a horizontal circle.
                Vector3 targetVec = transform.position;
                targetVec.y = 0;
                Vector3 ballVec = m_pPlayer.transform.position;
                ballVec.y = 0;
                if ((ballVec - targetVec).sqrMagnitude < _sorbDistance )
                {
                    m_State = CoinState.Coin_Sorb;
                    // Parenting to the collector makes the sorb movement below relative to it;
                    // returning here starts that movement next frame.
                    gameObject.transform.parent = m_pPlayer.transform;
                    needRecycleState = true;
                    return;
                }
            }
        }

        if (m_State == CoinState.Coin_Sorb)
        {
            // Each frame steps toward local (0, 1, 0), one unit above the collector's origin; from
            // local (3, 1, 0) the step points along -x.
            Vector3 v3SorbDir = transform.localPosition;
            Vector3 dest = Vector3.up;

            Vector3 dis = dest - v3SorbDir;
            Vector3 dir = dis.normalized;

            Vector3 pos = transform.localPosition;
            pos += dir * Time.deltaTime * Common.COIN_SORB_SPEED;
            transform.localPosition = pos;
        }

        if (m_pPlayer != null)
        {
            // Titan collectors use a box test on x and z only, ignoring height.
            if (roleSelfState && RoleRunLogic.m_pIns.BeInTitan)
            {
                if (Mathf.Abs(m_pPlayer.transform.position.z - transform.position.z) < 0.75f)
                {
                    if (Mathf.Abs(m_pPlayer.transform.position.x - transform.position.x) < 0.9f)
                    {
                        PickCoin();
                    }
                }
            }
            else if (!roleSelfState && !chestState && pn.BeInTitan)
            {
                    if (Mathf.Abs(m_pPlayer.transform.position.z - transform.position.z) < 0.75f)
                    {
                        if (Mathf.Abs(m_pPlayer.transform.position.x - transform.position.x) < 0.9f)
                        {
                            PickCoin();
                        }
                    }
            }
            else
            {
                // A sorbing coin is caught from 2.8 units instead of 1.8, measured from 0.7 units
                // above the collector; failing that, a thin slab test (|dy| < 1.3, |dz| < 0.2,
                // |dx| < 0.9) still catches it.
                float mag = m_State == CoinState.Coin_Sorb ? 2.8f : 1.8f;
       
                if (Vector3.Distance(m_pPlayer.transform.position + Vector3.up * 0.7f, transform.position) < mag)
                {
                
                        PickCoin();

                }
                else if (Mathf.Abs(m_pPlayer.transform.position.y - transform.position.y) < 1.3f)
                {
                    if (Mathf.Abs(m_pPlayer.transform.position.z - transform.position.z) < 0.2f)
                    {
                        if (Mathf.Abs(m_pPlayer.transform.position.x - transform.position.x) < 0.9f)
                        {
                            PickCoin();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Credits the chosen collector and starts the fly-out through addOneCoin; every path returns
    /// the state to Coin_Wait.
    /// </summary>
    void PickCoin()
    {
        if (roleSelfState)
        {
            // A dead player role gets nothing and the coin is not animated away, so it stays in
            // place.
            if (!RoleControl.m_pIns.m_bDead)
            {
                RoleRunLogic.m_pIns.AddCoin(m_CoinValue);
                addOneCoin();
                SoundController.m_pIns.PlaySoundByName("Coins", false);
                GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_COIN, transform.position,Quaternion.identity,false);
                if (effect != null)
                {

                    effect.transform.parent = m_pPlayer.transform;
                    effect.transform.localPosition = new Vector3(0, 1f, 0);
                    EffectFactory.m_pInstance.RecycleEffectObj(effect,LiftTime);
                }

                // Coins gathered while the magnet is active also count toward the SORB_COIN_MAGNET
                // level goal.
                if(RoleRunLogic.m_pIns.InSorbCoin)
                {
                    LevelStatistic.m_pIns.UpdateCurLevelTarget( LEVEL_GOAL_TYPE.SORB_COIN_MAGNET, m_CoinValue );
                }
            }
        }
        else if (!roleSelfState && chestState && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null)
        {
            // The chest monster gains the gold and one Coin collection item, with no sound or
            // effect.
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurStatisticsInfo.Gold += m_CoinValue;
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurCollectionInfo.CollectionItem(StudyItemType.Coin, 1);
            addOneCoin();
        }
        else
        {
            // Otherwise the collector is an NPC, credited through its CurNPCType entry in
            // PKLogic.CurNPCMap.
            PKLogic.m_pIns.CurNPCMap[m_pPlayer.GetComponent<PKControl>().CurNPCType].CurStatisticsInfo.Gold += m_CoinValue;
            addOneCoin();
            SoundController.m_pIns.PlaySoundByName("Coins", false);

			GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_COIN, transform.position,Quaternion.identity,false);
            if (effect != null)
            {

                effect.transform.parent = m_pPlayer.transform;
                effect.transform.localPosition = new Vector3(0, 1f, 0);
                EffectFactory.m_pInstance.RecycleEffectObj(effect, LiftTime);
            }
        }
        m_State = CoinState.Coin_Wait;
    }

    /// <summary>
    /// A flying coin is reset and recycled, and a magnet-held coin is recycled. An untouched coin
    /// just stops updating until it is visible again. Every case restores the wait state and base
    /// rotation.
    /// </summary>
    void OnBecameInvisible()
    {
        activeState = false;
        if (startAnimState)
        {
            reset();
        }
        else if (needRecycleState)
        {
            needRecycleState = false;
            recycleGameObject();
        }
		m_State = CoinState.Coin_Wait;

        transform.localRotation = m_BaseRotate;
    }

    void reset()
    {
        startAnimState = false;
        needRecycleState = false;
        recycleGameObject();
        transform.localScale = oriScale;
    }

    /// <summary>
    /// Skips recycling when the object is already inactive.
    /// </summary>
    void recycleGameObject()
    {
        if (gameObject.activeSelf)
            MySceneManager.m_pIns.RecycleGameObject(gameObject);
    }

    /// <summary>
    /// Each time the coin comes into view, the collector defaults back to the player role until
    /// LateUpdate picks again.
    /// </summary>
    void OnBecameVisible()
    {
        activeState = true;
        m_pPlayer = RoleControl.m_pIns.gameObject;
        roleSelfState = true;
        Root = CoinAnim.m_pIns.transform;
    }

    /// <summary>
    /// Moves the coin under Root at the next start offset, jittered by one random value in [-0.1,
    /// 0.1] applied to all three axes, with unit scale and a random z tilt.
    /// </summary>
    void addOneCoin()
    {

        startAnimState = true;
        transform.parent = Root;

        float fRand = UnityEngine.Random.Range(-0.1f, 0.1f);
        transform.localPosition = m_StartPos[posIndex] + new Vector3(fRand, fRand, fRand);
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        // Integer Random.Range excludes the maximum, so the tilt is a whole number from -30 to 29
        // degrees.
        float rot = UnityEngine.Random.Range(-30, 30);
        Quaternion q = Quaternion.AngleAxis(rot, Vector3.forward);
        transform.localRotation = q;
        posIndex++;
        if (posIndex >= m_StartPos.Length)
        {
            posIndex = 0;
        }
    }

    /// <summary>
    /// Scale is multiplied by 1 + 1.5 * deltaTime each frame (for example, by 1.03 on a 0.02 s
    /// frame), so the coin grows while it moves along m_Dir and tumbles about local x.
    /// </summary>
    private void animUpdate()
    {
        transform.localPosition += m_Speed * Time.deltaTime * m_Dir;
        transform.localScale *= 1.5f * Time.deltaTime + 1;
        float dCache = FLY_ROTATE_SPEED * Time.deltaTime;
        Quaternion qCache = Quaternion.AngleAxis(dCache, Vector3.right);
        Quaternion q = transform.localRotation;
        transform.localRotation = q * qCache;
    }

}
