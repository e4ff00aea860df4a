/*
 * Schedules and runs boss bomb attacks. Awake builds a table of settings for each ConfigBossType,
 * and ChangeBoss selects the current one. Update counts a random cooldown only while a boss is in
 * NormalAppear outside level mode. When the cooldown ends, a coroutine spawns one to three
 * DropTipAnim warnings 0.4 s apart on lanes x = -2, 0, 2. Each warning tracks the player, and when
 * its life ends it triggers the boss animation and throws a random weapon at its point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossAttackInfoManager : MonoBehaviour 
{
    /// <summary>
    /// 为了让apc里可以播放该效果
    /// </summary>
    public static float ZDis = 8f;

    public static BossAttackInfoManager m_pIns;

    /// <summary>
    /// 知道具体哪个武器预设出现时，可照板下发武器预设
    /// </summary>
    public List<GameObject> WeaponPrefabLst;

    public IDictionary<ConfigBossType, BossAttackInfo> Map;

    public BossAttackInfo CurBossInfo;

    public GameObject DropPointAnimPrefab;

    public AudioClip BombWarningClip;

    private float CDTime;
    private float cdTimer;

    /// <summary>
    /// Gates only the cooldown; warnings already spawned keep updating whether or not it is set.
    /// </summary>
    public bool StartCDCountFlag;

    private IList<DropTipAnim> animObjLst = new List<DropTipAnim>();
    /// <summary>
    /// One warning marker. It keeps its lane x and follows the player, and after Life seconds it
    /// fires exactly one bomb at its point, then keeps following until it is destroyed.
    /// </summary>
    public class DropTipAnim
    {
        public float PosX;
        public GameObject AnimObj;

        public float Life;
        private float lifeTimer;

        private bool onceState;

        [SerializeField]
        private float adjustValue1 = 0.4f;

        [SerializeField]
        private float adjustValue2 = 0.9f;

        public DropTipAnim(float _posX, float _life = 2f)
        {
            PosX = _posX;
            Life = _life;

            AnimObj = GameObject.Instantiate(BossAttackInfoManager.m_pIns.DropPointAnimPrefab) as GameObject;

            AnimObj.transform.GetChild(0).Animation().Play();

            onceState = false;
            lifeTimer = 0f;
        }

        /// <summary>
        /// With _state false the marker is destroyed at once. updateAnimLst then drops the entry,
        /// because a destroyed AnimObj compares equal to null.
        /// </summary>
        public void CallUpdate(bool _state)
        {
            if (!_state)
            {
                // 终止
                lifeTimer = 0f;

                GameObject.Destroy(AnimObj);

                return;
            }

            // Recomputed every frame, so the target moves forward with the player. y starts at
            // 0.08 before the height correction.
            Vector3 dropPoint = new Vector3(PosX, 0.08f, RoleControl.m_pIns.transform.position.z + BossAttackInfoManager.ZDis);

            playDropPointTipAnim(AnimObj, ref dropPoint);

            // The warning sound plays every 50th frame for as long as the marker exists, including
            // after the throw.
            if (Time.frameCount % 50 == 0)
            {
                SoundController.m_pIns.PlaySound(BossAttackInfoManager.m_pIns.BombWarningClip);
            }

            if (onceState)
            {
                return;
            }

            if (lifeTimer < Life)
            {
                lifeTimer += Time.deltaTime;
            }
            else
            {
                onceState = true;
                lifeTimer = 0f;

                if (null != BossLogicManager.m_pIns.CurBossLogic)
                {
                    BossLogicManager.m_pIns.CurBossLogic.PlayAttackAnim();
                }
                else if (null != BossLogicManager.m_pIns.CurLevelBossLogic)
                {
                    BossLogicManager.m_pIns.CurLevelBossLogic.AnimaCtrl.ChangeState(AnimaStateType.AnimaStateSkill);
                }

                // CurBossInfo must already be set by ChangeBoss. The weapon type is picked
                // uniformly from its BombTypeLst.
                int randIndex = UnityEngine.Random.Range(0, BossAttackInfoManager.m_pIns.CurBossInfo.BombTypeLst.Count);

                GameObject weaponPf = BossAttackInfoManager.m_pIns.WeaponPrefabLst[(int)BossAttackInfoManager.m_pIns.CurBossInfo.BombTypeLst[randIndex] - 1];
                GameObject bombObj = GameObject.Instantiate(weaponPf) as GameObject;
                BossWeapon bw = bombObj.GetComponent<BossWeapon>();

                Transform bossLogTrans = null;

                if (null == BossLogicManager.m_pIns.CurBossLogic)
                {
                    if (null != BossLogicManager.m_pIns.CurLevelBossLogic)
                    {
                        bossLogTrans = BossLogicManager.m_pIns.CurLevelBossLogic.transform;
                    }
                }
                else
                {
                    bossLogTrans = BossLogicManager.m_pIns.CurBossLogic.transform;
                }

                // The bomb starts 1 unit above and 1 unit behind the boss on z, and flies to the
                // drop point. The marker object is handed to the weapon.
                bombObj.transform.position = bossLogTrans.position + new Vector3(0, 1f, -1f);

                bw.PlayThrowAnim(bombObj.transform.position, dropPoint);
                bw.BindDropTipAnimObj(AnimObj);
            }
        }

        private ROW_TYPE computeRowType(float _x)
        {
            if (Mathf.Abs(_x - 2f) < 0.1f)
            {
                return ROW_TYPE.RIGHT;
            }
            else if (Mathf.Abs(_x + 2f) < 0.1f)
            {
                return ROW_TYPE.LEFT;
            }
            else
            {
                return ROW_TYPE.MIDDLE;
            }
        }

        private void playDropPointTipAnim(GameObject _animObj,ref Vector3 _dropPoint)
        {
            correctDropPointHeight(ref _dropPoint);

            _animObj.transform.position = _dropPoint;
        }

        /// <summary>
        /// Casts down from ZDis above the point, over 15 units. Only a hit on layer 10 with a tag
        /// starting with BridgeStr, CarStr or FlowerCarStr lifts y to the hit point; otherwise y
        /// stays 0.08.
        /// </summary>
        private void correctDropPointHeight(ref Vector3 _dropPoint)
        {
            Ray ray = new Ray(_dropPoint + new Vector3(0, BossAttackInfoManager.ZDis, 0), new Vector3(0, -1, 0));
            RaycastHit rh;

            if (Physics.Raycast(ray, out rh, 15f))
            {
                if (rh.collider.gameObject.layer == 10)
                {
                    if (rh.collider.gameObject.tag.StartsWith(CommonStr.Instance.BridgeStr) ||
                        rh.collider.gameObject.tag.StartsWith(CommonStr.Instance.CarStr) ||
                        rh.collider.gameObject.tag.StartsWith(CommonStr.Instance.FlowerCarStr)
                       )
                    {
                        _dropPoint.y = rh.point.y;
                    }
                }
            }
        }
    }


    void Awake()
    {
        m_pIns = this;

        init();
    }

    /// <summary>
    /// Later tiers wait longer but can throw more. For example, B waits 6–9 s between attacks and
    /// throws Bomb2 or Bomb3.
    /// </summary>
    private void init()
    {
        Map = new Dictionary<ConfigBossType, BossAttackInfo>()
        {
            { 
                ConfigBossType.A,
                new BossAttackInfo(
                    ConfigBossType.A,
                    new Range<float>(5f, 8f),
                    new Range<int>(1, 2),
                    new List<BossWeaponType>(){ BossWeaponType.Bomb1,BossWeaponType.Bomb2},
                    10f
                )
            },
            { 
                ConfigBossType.B,
                new BossAttackInfo(
                    ConfigBossType.B,
                    new Range<float>(6f, 9f),
                    new Range<int>(1, 3),
                    new List<BossWeaponType>(){ BossWeaponType.Bomb2,BossWeaponType.Bomb3},
                    30f
                )
            },
            { 
                ConfigBossType.C,
                new BossAttackInfo(
                    ConfigBossType.C,
                    new Range<float>(7f, 10f),
                    new Range<int>(1, 3),
                    new List<BossWeaponType>(){ BossWeaponType.Bomb3,BossWeaponType.Bomb4},
                    40f
                )
            },
        };
    }

    /// <summary>
    /// The int is cast straight to ConfigBossType. A value with no Map entry throws
    /// KeyNotFoundException.
    /// </summary>
    public void ChangeBoss(int _index)
    {
        CurBossInfo = Map[(ConfigBossType)_index];
    }

    public void OutCallAttack()
    {
    }

    /// <summary>
    /// preTime becomes each marker's Life. A ranPos of -1 spreads the bombs over distinct lanes,
    /// and any other value puts all of them on that x.
    /// </summary>
    private IEnumerator attack(float preTime = 3f, int ranPos=-1)
    {
        if (null != BossLogicManager.m_pIns.CurBossLogic)
        {
            BossLogicManager.m_pIns.CurBossLogic.PlayAttackAnim();
        }

        // Integer Random.Range excludes Max. So boss B (1, 3) gives 1 or 2 bombs, and boss A (1,
        // 2) always gives 1.
        int tBombCount = UnityEngine.Random.Range(CurBossInfo.BombCount.Min, CurBossInfo.BombCount.Max);
        IList<float> tXLst = null;
        bool random = false;
        if (ranPos == -1)
        {
            tXLst = new List<float>() { -2f, 0f, 2f };
            random = true;
        }
        else
        {
            tXLst = new List<float>() { ranPos };
            random = false;
        }

        // The 1–3 clamp also keeps the lane list from running empty, since random mode removes one
        // of the three lanes per bomb.
        if (tBombCount > 3)
        {
            tBombCount = 3;
        }
        else if (tBombCount < 1)
        {
            tBombCount = 1;
        }

        for (int i = 0; i < tBombCount; i++)
        {
            int tXIndex = UnityEngine.Random.Range(0, tXLst.Count);
            animObjLst.Add(new BossAttackInfoManager.DropTipAnim(tXLst[tXIndex], preTime));
            if (random)
            {
                tXLst.RemoveAt(tXIndex);
            }

            // 炸弹间隔
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// While the game is paused every marker freezes. Otherwise a marker gets true while a normal
    /// boss is in NormalAppear or any level boss exists (&amp;&amp; binds before ||), and false
    /// destroys it.
    /// </summary>
    private void updateAnimLst()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        for (int i = 0; i < animObjLst.Count; i++)
        {
            DropTipAnim dur = animObjLst[i];
            if (dur.AnimObj != null)
            {
                dur.CallUpdate((null != BossLogicManager.m_pIns.CurBossLogic) &&
                               (BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear) ||
                                (null != BossLogicManager.m_pIns.CurLevelBossLogic));
            }
            else
            {
                animObjLst.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Picks a fresh cooldown from AttackCD and starts the attack coroutine. Calls from cdCount use
    /// the defaults, which resets ZDis to 8.
    /// </summary>
    public void innerCallAttack(float preTime = 3f, int ranPos = -1, float dis = 8f)
    {
        ZDis = dis;

        CDTime = UnityEngine.Random.Range(CurBossInfo.AttackCD.Min, CurBossInfo.AttackCD.Max);
        StartCoroutine(attack(preTime, ranPos));
    }

    /// <summary>
    /// CDTime starts at 0, so the first counted frame attacks at once. After that, boss A attacks
    /// every 5–8 s of unpaused NormalAppear time.
    /// </summary>
    private void cdCount()
    {
        if (cdTimer < CDTime)
        {
            cdTimer += Time.deltaTime;
        }
        else
        {
            innerCallAttack();
            cdTimer = 0f;
        }
    }

    /// <summary>
    /// Markers advance every frame. The cooldown counts only when the flag is set, the game is
    /// unpaused, play is outside level mode and a normal boss is in NormalAppear.
    /// </summary>
    void Update()
    {
        updateAnimLst();

        if (!StartCDCountFlag)
        {
            return;
        }

        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            return;
        }

        if ((null != BossLogicManager.m_pIns.CurBossLogic) &&
            (BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear))
        {
            cdCount();
        }
    }
}
