/*
 * Drives a pooled level boss. Character.Init builds it from a cloned LevelBossConfig, borrows its
 * model and an optional operater model from PoolManager, and parses the segmented health string.
 * It also wires up move, skill, AI and head-bar controllers, and each of them reads back through
 * the Character. Each frame Update ticks skills and movement, and LateUpdate ticks
 * CharacterAIController unless the game is paused. The AI controller splits the boss's AI configs
 * into health-threshold, repeating-interval and level-time events that fire skills through
 * SkillController, and it also rolls random row changes. Damage lowers health and calls Die at
 * zero, which schedules ReturnResource to give everything back to the pool one second later.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Init must be called before the first Update, since Update and LateUpdate use the controllers it
/// creates. After ReturnResource the same pooled object can be set up again by another Init.
/// </summary>
public class Character : MonoBehaviour
{
    public Transform Root;
    /// <summary>
    /// Set by Die and cleared by Appear, but only when the boss is not preloaded.
    /// </summary>
    private bool _isDie;
    /// <summary>
    /// When true, the boss is built without playing its appear sequence, without initialising its
    /// operater and without clearing the die flag.
    /// </summary>
    private bool _preload;
    private MoveBehaviorBase _moveBehavior;
    private AnimaController _animaCtrl;
    private SkillController _skillCtrl;
    private LevelBossConfig _levelBossData;
    /// <summary>
    /// Effects spawned by Appear, Die and PlayEffect; ReturnResource destroys them and empties the
    /// list.
    /// </summary>
    private List<FxBase> _fxs = new List<FxBase>();
    public CharacterHeadController CharacterHeadCtrl;
    private CharacterAIController _characterAICtrl;
    private CharacterOperaterController _characterOperaterCtrl;
    private int       weaponHP;       
    public bool Invincible = false;         // 无敌模式
    /// <summary>
    /// 角色是否死亡
    /// </summary>
    public bool IsDie
    {
        get
        {
            return _isDie;
        }
    }
    
    /// <summary>
    /// 角色位移行为
    /// </summary>
    public MoveBehaviorBase MoveBehavior
    {
        set
        {
            _moveBehavior = value;
        }
        get
        {
            return _moveBehavior;
        }
    }

    /// <summary>
    /// 角色动画控制器
    /// </summary>
    public AnimaController AnimaCtrl
    {
        get
        {
            return _animaCtrl;
        }
    }

    /// <summary>
    /// 角色技能控制器
    /// </summary>
    public SkillController SkillCtrl
    {
        get
        {
            return _skillCtrl;
        }
    }

    /// <summary>
    /// 怪物静态数据
    /// </summary>
    public LevelBossConfig LevelBossData
    {
        get
        {
            return _levelBossData;
        }
    }

    /// <summary>
    /// 角色AI控制器
    /// </summary>
    public CharacterAIController CharacterAICtrl
    {
        get
        {
            return _characterAICtrl;
        }
    }

    public CharacterOperaterController CharacterOperaterCtrl
    {
        get
        {
            return _characterOperaterCtrl;
        }
    }

    #region 基本方法
    public void Init(LevelBossConfig levelBossData, int curHealth, string healths, 
        int AIId, string operaterModelName, bool playAppear = true, float posX = 0f, bool preload = false, int _weaponHP = 20) {
        Invincible = false;                     // 重设无敌状态
        weaponHP = _weaponHP;
        // Fetched first because ResetAddSpeed near the end of Init reads InitRate from it.
        _levelConfigData = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);

        _preload = preload;
        // Later writes, such as overriding Healths, go to the object returned by Clone.
        _levelBossData = levelBossData.Clone();

        #region 动画和位置
        // Two components are looked up on this model prefab below: AnimaController, which it must
        // carry, and CharacterOperaterController, which it may carry.
        string resourcePath = "Prefabs/LevelBoss/" + _levelBossData.ModelName;   // 路径下的资源必须要动画
        GameObject animaRes = PoolManager.Instance.BorrowResource(resourcePath, true);
        _animaCtrl = animaRes.GetComponent<AnimaController>();
        _animaCtrl.transform.parent = Root.transform;

        // Bosses that can change rows take the given X and keep their Y and Z; all others are
        // placed at X 0 and Y 0.
        if (_levelBossData.CanChangeRow)
        {
            this.transform.localPosition = new Vector3(posX, this.transform.localPosition.y, this.transform.localPosition.z);
        }
        else
        {
            this.transform.localPosition = new Vector3(0f, 0f, this.transform.localPosition.z);
        }
        _animaCtrl.transform.localPosition = new Vector3(0f, 0.15f, 0f);
        animaRes.name = _levelBossData.ModelName;
        this.name = _levelBossData.ModelName;
        _animaCtrl.Init(this);
        #endregion

        #region MoveBehavior处理
        _moveBehavior = new MoveBehaviorBase();
        _moveBehavior.Init(this);
        #endregion

        #region Skill处理
        _skillCtrl = new SkillController();
        _skillCtrl.Init(this);
        #endregion

        #region 操纵控制器
        // May be null; the operater section below and Die both check for that.
        _characterOperaterCtrl = _animaCtrl.GetComponent<CharacterOperaterController>();
        #endregion

        #region 血条信息
        _maxHealth = 0;
        _curHealth = 0;


        string healthStr = null;
        // An empty or "-1" argument means the config's own health string is used; any other value
        // replaces it on the cloned config.
        if (string.IsNullOrEmpty(healths) || healths.Equals("-1"))
        {
            healthStr = _levelBossData.Healths;
        }
        else
        {
            healthStr = healths;
            _levelBossData.Healths = healths;
        }
        // 方便赋值，中间值
        _duanHealthLimits = new List<int>();

        // Health is a semicolon-separated list of segment sizes, and their sum is the maximum. A
        // piece that fails to parse still adds a 0 segment, so the segment count always equals the
        // piece count.
        string[] duanHealths = healthStr.Split(';');
        for (int i = 0; i < duanHealths.Length; ++i)
        {
            int value = 0;
            if (int.TryParse(duanHealths[i], out value))
                _maxHealth += value;
            _duanHealthLimits.Add(value);
        }
        // -1 means the boss starts at full health.
        if (curHealth == -1)
        {
            _curHealth = _maxHealth;
        }
        else
        {
            _curHealth = curHealth;
        }

        int tempValue = 0;
        _healthChanges = new List<int>();
        List<int> tempHealthChanges = new List<int>();

        // Builds HealthChanges as suffix sums, so entry i is the health at the top of segment i.
        // Example: segments 100;200;300 give running sums 300, 500, 600, stored reversed as 600,
        // 500, 300, so entry 0 always equals the maximum.
        for (int i = _duanHealthLimits.Count - 1; i >= 0; --i)
        {
            tempValue += _duanHealthLimits[i];
            tempHealthChanges.Add(tempValue);
        }
        for (int i = tempHealthChanges.Count - 1; i >= 0; --i)
        {
            _healthChanges.Add(tempHealthChanges[i]);
        }
        #endregion

        #region 角色AI控制器
        _characterAICtrl = new CharacterAIController();
        _characterAICtrl.Init(this, AIId);
        #endregion

        #region 操纵者控制器
        // The operater model is borrowed whenever a name is given and the boss prefab has the
        // controller, but it is attached only when not preloading.
        if (!string.IsNullOrEmpty(operaterModelName))
        {
            if (_characterOperaterCtrl != null)
            {
                resourcePath = "Prefabs/LevelBoss/" + operaterModelName;
                animaRes = PoolManager.Instance.BorrowResource(resourcePath, true);
                animaRes.name = operaterModelName;
                if (!_preload)
                {
                    _characterOperaterCtrl.Init(this, animaRes);
                }
            }
            else
            {
                Debug.LogError("本身没有操纵者控制器!无法创造");
            }
        }
        #endregion

        #region 角色头部UI
        // Runs after the operater is set up because the head bar adds an offset taken from the
        // operater model's own config.
        CharacterHeadCtrl.Init(this);
        #endregion

        #region
        // Cancels a ReturnResource still pending from an earlier Die on this pooled object, so it
        // cannot hand back the boss now being spawned.
        CancelInvoke();
        Appear(playAppear);
        #endregion



        #region 特殊Boss出现时加速
        
        // Always restores the player's base run speed first. A boss of type 2 then raises it to
        // 1.25 times the level rate (rate 8 gives 10) and lets Update undo it later.
        ResetAddSpeed();
        if (_levelBossData.LevelBossType == 2)
        {
            RoleControl.m_pIns.m_runSpeed = _levelConfigData.InitRate * 1.25f;
            RoleControl.m_pIns.ShowAcceEff();
            _canAddSpeed = true;
        }
        #endregion

        _timing = 0;
    }
    #endregion
    /// <summary>
    /// _timing counts seconds of unpaused time since Init; Update uses it to end the speed boost.
    /// </summary>
    float _timing;
    private LevelConfig _levelConfigData;
    private bool _addSpeedOver;
    private bool _canAddSpeed;
    

    /// <summary>
    /// Puts the player's run speed back to the level rate, hides the acceleration effect and clears
    /// both boost flags. It is called from Init, from the timeout in Update and from
    /// ReturnResource.
    /// </summary>
    void ResetAddSpeed()
    {
        _canAddSpeed = false;
        _addSpeedOver = false;
        RoleControl.m_pIns.m_runSpeed = _levelConfigData.InitRate;
        RoleControl.m_pIns.HideAcceEff();
    }
    /// <summary>
    /// Skills and movement tick even while paused; only the timer stops.
    /// </summary>
    void Update()
    {
        if (!GameUIController.m_pIns.m_PauseGame)
        _timing += Time.deltaTime;
        _skillCtrl.Update();
        _moveBehavior.Update();
        // Once 100000 unpaused seconds have passed, an active boost is reset a single time,
        // because ResetAddSpeed clears _canAddSpeed.
        if (_timing >= 100000f)
        {
            if (_canAddSpeed)
            ResetAddSpeed();

        }
    }
    /// <summary>
    /// AI runs after skills and movement have ticked for the frame, and it is skipped entirely
    /// while paused.
    /// </summary>
    void LateUpdate()
    {
        if (!GameUIController.m_pIns.m_PauseGame)
            _characterAICtrl.Update();
    }

    private int _maxHealth;
    private int _curHealth;

    /// <summary>
    /// Segment sizes in the order they appear in the health string.
    /// </summary>
    private List<int> _duanHealthLimits;

    /// <summary>
    /// Descending thresholds built in Init; CharacterHeadController reads them to pick bar colours
    /// and fill.
    /// </summary>
    private List<int> _healthChanges;

    /// <summary>
    /// 当前血量
    /// </summary>
    public int CurHealth
    {
        get
        {
            return _curHealth;
        }
    }

    /// <summary>
    /// 总血量
    /// </summary>
    public int MaxHealth
    {
        get
        {
            return _maxHealth;
        }
    }

    /// <summary>
    /// 血条变化序列
    /// </summary>
    public List<int> HealthChanges
    {
        get
        {
            return _healthChanges;
        }
    }
    
    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="damage">damage</param>
    public void Damage(int damage, Vector3 _pos)
    {
        // While paused or invincible the hit is dropped entirely: no effect, sound or bar update.
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        if (Invincible)
        {
            return;
        }

        // Adds a random spread of up to a tenth of the hit, rounded up, in either direction; int
        // Range excludes its upper bound. Example: 25 gives ceil 3 and Range(-3, 4), so the final
        // hit is 22 to 28.
        damage += UnityEngine.Random.Range(-Mathf.CeilToInt(damage / 10f), Mathf.CeilToInt(damage / 10f) + 1);
        // A hit above the full health total is cut down to the size of the first segment.
        if (damage > _healthChanges[0])
        {
            damage = _duanHealthLimits[0];
        }
        GameObject hitFx = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.BOSSCARHIT, false);
        hitFx.transform.position = _pos + new Vector3(0.5f, 2.14f, -1f);
        hitFx.transform.parent = this.transform;
        // The hit effect follows the boss and is destroyed after one second.
        Destroy(hitFx, 1f);
        _curHealth -= damage;
        if (_curHealth <= 0)
        {
            _curHealth = 0;
            Die();
        }
        else
        {
            // The hurt animation never interrupts the appear animation.
            if (_animaCtrl.CurAnimaState.AnimaStateType != AnimaStateType.AnimaStateAppear)
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateHurt);
        }
        SoundController.m_pIns.PlaySoundByName("Sound_BossBeAttack", false);
        BossViewLogic.m_pIns.ShowHPTip(CharacterHeadCtrl.HealthSlider.transform.position + new Vector3(0f, 3f, 0f), damage.ToString());
        CharacterHeadCtrl.UpdateHealth();
    }
        
    /// <summary>
    /// 杀死
    /// </summary>
    public void Die()
    {
        // Marked first, so IsDie is already true when LEVEL_BOSS_DIE is broadcast at the end.
        _isDie = true;
        _animaCtrl.ChangeState(AnimaStateType.AnimaStateDie);
        _moveBehavior.ChangeState(MoveStateType.MoveStateNone);
        _animaCtrl.SetBoxColliderEnable(false);
        CharacterHeadCtrl.HealthSlider.gameObject.SetActive(false);
        // ReturnResource is invoked by name one second later; a new Init cancels it through
        // CancelInvoke.
        Invoke("ReturnResource", 1f);
        _moveBehavior.Character.CharacterHeadCtrl.SetHealthSliderDisplay(false);
        if (_moveBehavior.Character.CharacterOperaterCtrl != null)
        {
            _moveBehavior.Character.CharacterOperaterCtrl.PlayOperaterState(AnimaStateType.AnimaStateDie);
        }
        
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Kill_Boss);
        Debug.Log("Kill boss");

        // The die effect is used only if its name is non-empty after trimming carriage returns and
        // line feeds; the trimmed name also serves as the pool path handed to FxBase.Init.
        if (!string.IsNullOrEmpty(_levelBossData.DieEffect == null ? null : _levelBossData.DieEffect.Trim(new char[] { '\n', '\r' })))
        {
            GameObject pGoFx = PoolManager.Instance.BorrowResource("Prefabs/Fx/" + _levelBossData.DieEffect.Trim(new char[] { '\n', '\r' }), true);
            if (pGoFx != null)
            {
                FxBase pDie = pGoFx.GetComponent<FxBase>();
                pDie.Init(this.transform, "Prefabs/Fx/" + _levelBossData.DieEffect.Trim(new char[] { '\n', '\r' }));
                _fxs.Add(pDie);
            }
        }
        Broadcast.BroadcastMsg.Instance.Broadcast(LEVEL_BOSS_MSG.LEVEL_BOSS_DIE.ToString());

    }
    

    /// <summary>
    /// 出现播放的接口
    /// </summary>
    public void Appear(bool playAppear = true)
    {
        // A preloaded boss skips the appear animation and keeps its previous die flag, but the
        // appear effect below still plays.
        if (!_preload)
        {
            if (playAppear)
            {
                this.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateAppear);
                _animaCtrl.CurAnimaState.SetEndCallback(AppearCallback);
            }
            else
            {
                // Without the animation, running starts and the bar shows at once.
                AppearCallback();
            }
            _isDie = false;
        }

        if (!string.IsNullOrEmpty(_levelBossData.AppearEffect == null ? null : _levelBossData.AppearEffect.Trim(new char[] { '\n', '\r' })))
        {
            GameObject pGoFx = PoolManager.Instance.BorrowResource("Prefabs/Fx/" + _levelBossData.AppearEffect.Trim(new char[] { '\n', '\r' }), true);
            if (pGoFx != null)
            {
                FxBase pAppear = pGoFx.GetComponent<FxBase>();
                pAppear.Init(this.transform, "Prefabs/Fx/" + _levelBossData.AppearEffect.Trim(new char[] { '\n', '\r' }));
                _fxs.Add(pAppear);
            }
        }
    }

    /// <summary>
    /// 角色出现完成之后的回调
    /// </summary>
    private void AppearCallback()
    {
        // Reached at the end of the appear animation or straight from Appear. It starts running,
        // shows the bar and broadcasts LEVEL_BOSS_APPEAR_END.
        _moveBehavior.ChangeState(MoveStateType.MoveStateRunning);
        _moveBehavior.Character.CharacterHeadCtrl.SetHealthSliderDisplay(true);
        Broadcast.BroadcastMsg.Instance.Broadcast(LEVEL_BOSS_MSG.LEVEL_BOSS_APPEAR_END.ToString());

    }

    /// <summary>
    /// 归还角色身上的所有资源
    /// </summary>
    public void ReturnResource()
    {

        // The boss root returns to the CharTpl pool and the model to the pool at its model path.
        // The model is first detached and its Character link cleared, so it no longer points at
        // this boss.
        string resourcePath = "Prefabs/Other/CharTpl";

        name = "CharTpl";
        PoolManager.Instance.ReturnResource(resourcePath, this.gameObject);

        resourcePath = "Prefabs/LevelBoss/" + _levelBossData.ModelName;

        AnimaCtrl.transform.parent = null;
        AnimaCtrl.Character = null;

        
        PoolManager.Instance.ReturnResource(resourcePath, AnimaCtrl.gameObject);

        // Null entries are skipped; every tracked effect is destroyed at once and the list is
        // emptied.
        for (int i = 0; i < _fxs.Count; ++i)
        {

            if (_fxs[i] != null)
            {
                _fxs[i].Destroy(0f);
            }
        }
        _fxs.Clear();
        // Undoes any speed boost this boss applied to the player.
        ResetAddSpeed();
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    public void PlayEffect(string fxName, Transform fxParent)
    {
        // Each spawned effect is tracked in _fxs so ReturnResource can destroy it; a prefab
        // without FxBase is logged and not tracked.
        string resourcePath = "Prefabs/Fx/" + fxName.Trim(new char[] { '\n', '\r' });
        GameObject obj = PoolManager.Instance.BorrowResource(resourcePath, true);

        FxBase fxTemplate = obj.GetComponent<FxBase>();
        if (fxTemplate == null)
        {
            Debug.LogError("没有找到特效的组件:" + fxName);
        }
        else
        {
            fxTemplate.Init(fxParent, resourcePath);
            _fxs.Add(fxTemplate);
        }

    }

    /// <summary>
    /// 角色所在的位置
    /// </summary>
    public Vector3 Position
    {
        set
        {
            transform.position = value;
        }
        get
        {
            return transform.position;
        }
    }
}

    #region AI事件
    /// <summary>
    /// Base for AI trigger groups: each instance holds the configs of one trigger type and fires
    /// their skills through the boss's SkillController.
    /// </summary>
    public class AIEventBase
    {
        protected List<LevelBossAIConfig> _levelBossAIDatas;
        protected float _timing;
        protected CharacterAIController _characterAICtrl;
        public virtual void Init(CharacterAIController charcterAICtrl, List<LevelBossAIConfig> levelBossAIDatas)
        {
            _characterAICtrl = charcterAICtrl;
            _levelBossAIDatas = levelBossAIDatas;
            _timing = 0f;
        }

        /// <summary>
        /// The event timer advances only while no skill is in use and the boss is not turning, so
        /// intervals measure idle time.
        /// </summary>
        public virtual void Update()
        {
            if (!_characterAICtrl.Character.SkillCtrl.UsingSkill()
                && !_characterAICtrl.Character.MoveBehavior.Isturning
                )
                _timing += Time.deltaTime;
        }

        public virtual void End()
        { }

        /// <summary>
        /// Returns whether the skill actually started. Subclasses record a config as done only when
        /// this is true, so a refused skill is retried on later frames.
        /// </summary>
        public virtual bool TriggerEvent(LevelBossAIConfig data)
        {
            return _characterAICtrl.Character.SkillCtrl.TriggerSkill(data.SkillId, data.SkillParam);
        }
    }

    /// <summary>
    /// Fires each config once when current health drops to or below its TriggerParam, read as an
    /// invariant-culture number.
    /// </summary>
    public class AIEventHealth : AIEventBase
    {
        private List<int> _hasIds;

        public override void Init(CharacterAIController charcterAICtrl, List<LevelBossAIConfig> levelBossAIDatas)
        {
            base.Init(charcterAICtrl, levelBossAIDatas);
            _hasIds = new List<int>();
        }
        public override void Update()
        {
            base.Update();
            for (int i = 0; i < _levelBossAIDatas.Count; ++i)
            {
                if (!_hasIds.Contains(_levelBossAIDatas[i].Id))
                {
                    if (_characterAICtrl.Character.CurHealth <= float.Parse(_levelBossAIDatas[i].TriggerParam, CultureInfo.InvariantCulture))
                    {
                        // On one frame, every crossed threshold not yet recorded is tried, in list
                        // order.
                        if (TriggerEvent(_levelBossAIDatas[i]))
                        {
                            _hasIds.Add(_levelBossAIDatas[i].Id);
                        }
                    }
                }
            }
        }

        public override void End()
        {
            base.End();
            _hasIds.Clear();
        }
    }

    /// <summary>
    /// Walks its configs in a loop and waits a fixed or random idle time before each one. It
    /// advances only once the config has fired or is a spent TriggerOnce entry.
    /// </summary>
    public class AIEventInterval : AIEventBase
    {
        float _nextTriggerTime;
        int _levelBossAIDataIndex;
        List<int> _hasIds;
        /// <summary>
        /// False when there are no configs, and Update then does nothing.
        /// </summary>
        bool _enable = true;
        public override void Init(CharacterAIController charcterAICtrl, List<LevelBossAIConfig> levelBossAIDatas)
        {
            base.Init(charcterAICtrl, levelBossAIDatas);
            _hasIds = new List<int>();
            _levelBossAIDataIndex = 0;
            _enable = true;
            RandomInterval();
        }

        public override void Update()
        {
            base.Update();
            if (!_enable)
                return;

            if(_timing >= _nextTriggerTime)
            {
                // Advances when the current config fires, or skips it without firing when it is a
                // TriggerOnce entry already used. If the skill is refused, the same config is
                // retried next frame.
                if ((!_hasIds.Contains(_levelBossAIDatas[_levelBossAIDataIndex].Id))
                    && TriggerEvent(_levelBossAIDatas[_levelBossAIDataIndex])
                    || _hasIds.Contains(_levelBossAIDatas[_levelBossAIDataIndex].Id))
                {
                    Complete();
                }
            }
        }

        /// <summary>
        /// Marks TriggerOnce entries as spent, moves to the next config with wraparound (index 2 of
        /// 3 goes to 0) and schedules the next wait.
        /// </summary>
        public void Complete()
        {
            if (_levelBossAIDatas[_levelBossAIDataIndex].TriggerOnce)
            {
                _hasIds.Add(_levelBossAIDatas[_levelBossAIDataIndex].Id);
            }
            // With a single config the index stays 0, so that config repeats unless it is
            // TriggerOnce.
            _levelBossAIDataIndex = (_levelBossAIDataIndex + 1) % _levelBossAIDatas.Count;
            RandomInterval();

        }
        /// <summary>
        /// Schedules the next trigger relative to this event's idle timer. TriggerParam "a" waits
        /// exactly a seconds, and "a;b" picks a float between a and b, so "3;5" gives 3 to 5
        /// seconds.
        /// </summary>
        public void RandomInterval()
        {
            // An empty list makes Count - 1 equal -1, below index 0, so the event is disabled.
            if (_levelBossAIDatas == null ||
                        (_levelBossAIDatas.Count - 1) < _levelBossAIDataIndex)
            {
                _enable = false;
                return;
            }
            string[] values = _levelBossAIDatas[_levelBossAIDataIndex].TriggerParam.Split(';');
            if (values == null || values.Length < 2)
            {
                if (values != null)
                    _nextTriggerTime = _timing + float.Parse(values[0], CultureInfo.InvariantCulture);
                else
                {
                    _enable = false;
                    return;
                }
            }
            else
            {
                Vector2 res = new Vector2(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture));
                _nextTriggerTime = _timing + UnityEngine.Random.Range(res.x, res.y);
            }

            // A zero wait calls Update at once, so the config can fire on the same frame it was
            // scheduled.
            _enable = true;

            // 一开始就会触发的保证
            if (_nextTriggerTime == _timing)
                Update();
        }

        public override void End()
        {
            base.End();
            _hasIds.Clear();
        }
    }

    /// <summary>
    /// Fires each config once when the level's BeatTime reaches a time chosen at Init, written in
    /// the same fixed "a" or random "a;b" form.
    /// </summary>
    public class AIEventTime : AIEventBase
    {
        private List<int> _hasIds;
        /// <summary>
        /// Runs parallel to the config list; each time is rolled once and kept for this spawn.
        /// </summary>
        private List<float> _times;
        public override void Init(CharacterAIController charcterAICtrl, List<LevelBossAIConfig> levelBossAIDatas)
        {
            base.Init(charcterAICtrl, levelBossAIDatas);
            _hasIds = new List<int>();
            _times = new List<float>();

            foreach (var v in _levelBossAIDatas)
            {
                string[] values = v.TriggerParam.Split(';');
                if (values == null || values.Length < 2)
                {
                    if (values != null)
                         _times.Add(float.Parse(values[0], CultureInfo.InvariantCulture));
                    else
                        break;
                }
                else
                {
                    Vector2 res = new Vector2(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture));
                     _times.Add(UnityEngine.Random.Range(res.x, res.y));
                }
            }
          

        }
        public override void Update()
        {
            base.Update();
            for (int i = 0; i < _levelBossAIDatas.Count; ++i)
            {
                // Compares BeatTime from LevelStatistic rather than the idle timer, so skill use
                // and turning do not delay these events.
                if ( LevelStatistic.m_pIns.BeatTime >= _times[i] )
                if (!_hasIds.Contains(_levelBossAIDatas[i].Id))
                {
                    if (TriggerEvent(_levelBossAIDatas[i]))
                    {
                        _hasIds.Add(_levelBossAIDatas[i].Id);
                    }
                }
            }
        }

        public override void End()
        {
            base.End();
            _hasIds.Clear();
        }
    }
    #endregion

    /// <summary>
    /// 怪物AI控制器
    /// </summary>
    public class CharacterAIController
    {
        /// <summary>
        /// Owned by one Character. _timing counts seconds of AI ticks and drives row-change
        /// scheduling.
        /// </summary>
        private Character _character;
        float _timing;
        private List<LevelBossAIConfig> _levelBossAIDatas;
        private bool _enable;
        private List<AIEventBase> _AIEvents;
        private int _AIId;
        public Character Character
        {
            get
            {
                return _character;
            }
        }
        private LevelConfig _levelConfig;
        /// <summary>
        /// Row-change settings come from the current level's "min;max" duration and percent rate;
        /// if either is missing, the duration stays at zero.
        /// </summary>
        public void Init(Character character, int AIId)
        {
            _AIId = AIId;
            _character = character;
            // A negative AIId turns the controller off here regardless of the argument.
            SetEnable(true);
            _levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            if (_levelConfig == null)
            {
                Debug.LogError("_levelConfig == null~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            }
            else
            {
                var values = _levelConfig.LevelBossChangeRowDuration.Split(';');
                if (values != null && values.Length >= 2)
                {
                    _levelBossChangeRowDuration = new Vector2(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture));
                    _levelBossChangeRowRate = _levelConfig.LevelBossChangeRowRate;
                }
            }

            _levelBossAIDatas = DataManager.GetLevelBossAIList(_AIId);
            // With no AI configs the controller is disabled and no events are built, so Update
            // returns before reaching them.
            if (_levelBossAIDatas == null || _levelBossAIDatas.Count == 0)
            {
                _enable = false;
                return;
            }

            // Configs are split by trigger type into three events: health, interval and time. An
            // event may get an empty list, and configs of any other type are ignored.
            _AIEvents = new List<AIEventBase>();
            List<LevelBossAIConfig> tempConfigDatas = new List<LevelBossAIConfig>();
            foreach (var v in _levelBossAIDatas)
            {
                if (v.TriggerConditionType == (int)AITriggerType.AITriggerHealthLimitCross)
                    tempConfigDatas.Add(v);
            }
            AIEventBase pEvent = new AIEventHealth();
            pEvent.Init(this, tempConfigDatas);
            _AIEvents.Add(pEvent);

            tempConfigDatas = new List<LevelBossAIConfig>();
            foreach (var v in _levelBossAIDatas)
            {
                if (v.TriggerConditionType == (int)AITriggerType.AITriggerInterval)
                    tempConfigDatas.Add(v);
            }
            pEvent = new AIEventInterval();
            pEvent.Init(this, tempConfigDatas);
            _AIEvents.Add(pEvent);

            tempConfigDatas = new List<LevelBossAIConfig>();
            foreach (var v in _levelBossAIDatas)
            {
                if (v.TriggerConditionType == (int)AITriggerType.AITriggerTime)
                    tempConfigDatas.Add(v);
            }
            pEvent = new AIEventTime();
            pEvent.Init(this, tempConfigDatas);
            _AIEvents.Add(pEvent);

            RandomChangeRowTime();
        }

        public void Update()
        {
            if (!_enable)
                return;

            // The row timer advances before the pause check; Character.LateUpdate already skips
            // this call while paused.
            _timing += Time.deltaTime;

            if (GameUIController.m_pIns.m_PauseGame)
            {
                return;
            }

            for (int i = 0; i < _AIEvents.Count; ++i)
            {
                _AIEvents[i].Update();
            }

            ChangeRowLogic();
        }

        #region 换行逻辑
        private Vector2 _levelBossChangeRowDuration;

        /// <summary>
        /// Percent chance, from 0 to 100, that a due row change actually happens.
        /// </summary>
        private int _levelBossChangeRowRate;

        private float _nextRowTime;

        private ROW_TYPE _nextRowType;

        /// <summary>
        /// A negative AI id keeps the controller off whatever is requested.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if (_AIId < 0)
            {
                _enable = false;
                return;
            }
            _enable = enable;
        }

        /// <summary>
        /// 换行逻辑
        /// </summary>
        public void ChangeRowLogic()
        {
            if (_character.SkillCtrl.UsingSkill())
                return;
            // A change that falls due during a skill is checked on the first frame after the skill
            // ends. Each check rolls 0 to 99, so rate 30 turns 30% of the time, and a new time is
            // scheduled whether or not the boss turned.
            if (_timing >= _nextRowTime)
            {
                if (UnityEngine.Random.Range(0, 100) < _levelBossChangeRowRate)
                {
                    _character.MoveBehavior.TriggerTurn(_nextRowType);
                }
                RandomChangeRowTime();
            }
        }

        /// <summary>
        /// 随机行为
        /// </summary>
        public void RandomChangeRowTime()
        {
            // Without a configured duration both bounds are 0, so a change is due every frame.
            _nextRowTime = _timing + UnityEngine.Random.Range(_levelBossChangeRowDuration.x, _levelBossChangeRowDuration.y);
            // Int Range excludes its upper bound, so the last ROW_TYPE value is never picked; with
            // three values only 0 or 1 come up.
            _nextRowType = (ROW_TYPE)UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(ROW_TYPE)).Length - 1);
        }
        #endregion
    }
