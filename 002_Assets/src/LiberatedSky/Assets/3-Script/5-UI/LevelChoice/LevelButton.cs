/*
 * Drives one level-select button: it shows the level's stars and a tiered button style, adds a
 * boss portrait or an ornament when the level's config calls for one, and on click runs the unlock
 * and full-box checks before loading the level. The parent panel script passes itself in through
 * InitLevelChoiceInfo, and the full-box tips go back through it. An unlock plays a timed chain
 * through InvokeManager: first small point, then second small point, then the big button. The
 * chain halts where the ornament's Offset says to reveal it and carries on from OnEnable. Result
 * stars play one at a time through the shared starIndex counter, and ForceLeaveChoicePanel runs
 * any pending steps at once.
 */
using System;
using UnityEngine;

/// <summary>
/// 关卡界面按钮脚本
/// </summary>
public class LevelButton : MonoBehaviour {

    [SerializeField]
    UILabel levelIndex;			//关卡号

    [SerializeField]
    UISprite[] starSpr;			//星星

    [SerializeField]
    UISprite buttonSpr;			//按钮

    [SerializeField]
    NGUIButton buttonSpr2;						//按钮引用

    #region

    private int levelID;				//关卡ID
    private LevelChoicePanelLogic curLevelChoiceLogic;		//所属控制脚本

    private bool isReset = false;

    /// <summary>
    /// Marks that a star animation has played, so OnEnable knows the star sprites may have been
    /// left mid-animation; each write also clears isReset.
    /// </summary>
    private bool _isHavePlayed = false;
    private bool isHavePlayed {
        //开关卡关卡动画标记
        get {
            return _isHavePlayed;
        }
        set {
            _isHavePlayed = value;
            isReset = false;
        }
    }

    #endregion

    /// <summary>
    /// Must be called before a click reaches chooseThisLevel, because the full-box tips go through
    /// this reference.
    /// </summary>
    public void InitLevelChoiceInfo(LevelChoicePanelLogic _levelChoicePanelLogic) {
        curLevelChoiceLogic = _levelChoicePanelLogic;
    }

    #region 点击关卡进入

    /// <summary>
    /// 点击关卡导航按钮
    /// </summary>
    public void Invoke_ChoiceThisLevel() {
        // Clicks do nothing while the panel cannot be left. While the ornament click is forced,
        // levels past the current progress are ignored as well.
        if (!LevelChoicePanelLogic.m_pIns.CounldForceLeavePanel()) {
            return;
        }

        if ((LevelChoicePanelLogic.m_pIns.OrnamentForceClick) && (levelID > Singleton<LevelRunningInfoManager>.Instance.LevelProgress)) {
            return;
        }

        ServerControl.m_pIns.ReCheckVersion();

        // chooseThisLevel is handed over as the callback, so the tutorial decides when, or
        // whether, the unlock check runs.
        Singleton<UpgradeTutorial>.Instance.ChooseThisLevelTutorial(levelID, this.chooseThisLevel);
    }


    /// <summary>
    /// 判断关卡是否解锁
    /// </summary>
	private void chooseThisLevel() {

        #region 逻辑判断处理是否解锁

        // Unless every level is opened, level 1 always passes. With progress 5, level 7 is
        // rejected, levels up to 5 pass, and level 6 passes only if level 5's stars include
        // STAR_1.
        if (!GameUIController.m_pIns.OpenAllLevel) {
            if (1 != levelID) {
                //将要进入的关卡跨一关封包中间
                if (levelID > Singleton<LevelRunningInfoManager>.Instance.LevelProgress + 1) {
                    return;
                }
                //普通解鎖處理
                else if (levelID == Singleton<LevelRunningInfoManager>.Instance.LevelProgress + 1) {
                    LevelRunningInfo previousLevelInfo = ExMethod.GetValueByKey(Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap, levelID - 1);
                    if ((previousLevelInfo.LevelStar & STAR_TYPE.STAR_1) != STAR_TYPE.STAR_1) {
                        return;
                    }
                }
            }
        }
        #endregion 逻辑检测处理

        //箱子没满，直接进入
        if (Singleton<BoxInfoManager>.Instance.BoxRunningInfo.IsFull) {
            if (Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull) {
                curLevelChoiceLogic.ShowOldFullBoxTip(this.enterLevel);
            }
            else {
                curLevelChoiceLogic.ShowFullBoxTip(this.enterLevel);
            }
        }
        else {
            this.enterLevel();
        }


    }

    /// <summary>
    /// 进入关卡，
    /// </summary>
    private void enterLevel() {
        // Game data, road config and the finish state are each set up for levelID, and the finish
        // state is reset to INIT before the run starts.
        GameRunningData.m_pIns.InitLevelInfo(levelID);
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);

        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(levelID);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(levelID).InitSceneType;
    }

    #endregion

    #region 更改外观

    /// <summary>
    /// 初始化显示状态，
    /// </summary>
    /// <param name="_runningInfo"></param>
    public void Init(LevelRunningInfo _runningInfo) {
        // A running info means the level has been played or reached: stars and the unlocked style
        // are shown. The int overload shows the locked grey style.
        levelID = _runningInfo.LevelId;

        ShowLevelState(_runningInfo);
    }
    public void Init(int _levelId) {
        levelID = _levelId;
        ShowLevelState(null);
    }
    /// <summary>
    /// 根据星星图片改变星数
    /// </summary>
    /// <param name="_runningInfo"></param>
    public void ShowLevelState(LevelRunningInfo _runningInfo = null) {
        // Star 2 and star 3 only count when star 1 is set, and the count lights that many stars
        // from the left. For example STAR_1|STAR_3 (value 5) gives 2: two yellow and one grey.
        // STAR_2 alone gives 0, so all stars are hidden.
        bgStarRootObj.SetActive(false);
        //如果有参数：
        if (null != _runningInfo) {
            int haveGotStarNum = 0;
            STAR_TYPE lvlStar = _runningInfo.LevelStar;
            bool haveStar1 = false;

            //循环显示： 逐个判断三个星级  “STAR_TYPE: star1=1; star2=2; star3=4”
            for (int i = 0; i < 3; i++) {
                starSpr[i].gameObject.SetActive(true);

                STAR_TYPE curStarFlag = (STAR_TYPE)(1 << i);
                //如果当前星级存在，
                if ((lvlStar & curStarFlag) == curStarFlag) {
                    //1级星
                    if (curStarFlag == STAR_TYPE.STAR_1) {
                        haveStar1 = true;
                        haveGotStarNum++;
                    }
                    //3,2级星
                    else if (haveStar1) {
                        haveGotStarNum++;
                    }
                }
            }
            //循环填充图片
            for (int i = 0; i < 3; i++) {
                //星星为黄色
                if (i < haveGotStarNum) {
                    starSpr[i].spriteName = "icon_Checkpoint Star1";
                }
                //星星为灰色
                else {
                    starSpr[i].spriteName = "icon_Checkpoint Star2";
                }
            }
            //若无星，隐藏所有星星
            if (haveGotStarNum == 0) {
                for (int i = 0; i < 3; i++) {
                    starSpr[i].gameObject.SetActive(false);
                }
            }

            // This is the ornament-free call, so an ornament shows at once and no chain is queued.
            showButtonSpr(true, _runningInfo.LevelId);  //显示按钮样式
            apearModelIcon(false);
        }
        //无参数
        else {
            //所有星星灰掉
            for (int i = 0; i < 3; i++) {
                starSpr[i].gameObject.SetActive(false);
            }
            //按钮体灰掉
            showButtonSpr(false, 0);
        }
        showBossIcon(levelID);//改变头像BOSS 怪物球

    }

    /// <summary>
    /// 显示按钮样式
    /// </summary>
    private void showButtonSpr(bool _show, int _levelId = 0) {
        // The id is folded into 1..20 by subtracting 20, for example 27 becomes 7. Folded ids 1–5
        // and 11–15 get the yellow style and 6–10 and 16–20 the red one. For 5, divValue 1 with
        // remainder 0 is yellow; for 10, divValue 2 with remainder 0 is red.
        if (_show) {
            int actualId = _levelId;
            while (actualId > 20) {
                actualId -= 20;
            }
            int divValue = actualId / 5;
            if (0 == divValue || (1 == divValue && actualId % 5 == 0) || (2 == divValue && actualId % 5 != 0) || (3 == divValue && actualId % 5 == 0)) {
                buttonSpr.spriteName = "Btn_Checkpoint B";      //按钮底色-- 黄
                buttonSpr2.normalSprite = "Btn_Checkpoint B";

                levelIndex.gradientTop = new Color(0.95f, 0.42f, 0.06f);    //顶色渐变色-橙
                levelIndex.gradientBottom = new Color(0.65f, 0.07f, 0f);    //底色--暗红
                levelIndex.effectColor = new Color(1f, 0.83f, 0.38f);       //字体颜色--浅黄

                // Level 1 has no side points, and the points are only restyled when the second
                // point reference exists.
                if ((_levelId != 1) && (null != littlePointSpr[1])) {
                    littlePointSpr[0].spriteName = "Btn_Checkpoint  S1";
                    littlePointSpr[1].spriteName = "Btn_Checkpoint  S1";
                }
            }
            else {
                buttonSpr.spriteName = "Btn_Checkpoint R"; //按钮底色-- 红
                buttonSpr2.normalSprite = "Btn_Checkpoint R";

                levelIndex.gradientTop = new Color(1f, 1f, 0.69f);          //顶色渐变色-亮黄
                levelIndex.gradientBottom = new Color(1f, 0.8f, 0.29f);     //底色--浅黄
                levelIndex.effectColor = new Color(0.77f, 0f, 0.93f);       //字体颜色--紫

                if ((_levelId != 1) && (null != littlePointSpr[1])) {
                    littlePointSpr[0].spriteName = "Btn_Checkpoint  S2";
                    littlePointSpr[1].spriteName = "Btn_Checkpoint  S2";
                }
            }
        }
        else {
            buttonSpr.spriteName = "Btn_Checkpoint B1";//按钮底色-- 灰
            buttonSpr2.normalSprite = "Btn_Checkpoint B1";

            levelIndex.gradientTop = new Color(1f, 1f, 1f);              //顶色渐变色-白
            levelIndex.gradientBottom = new Color(0.75f, 0.75f, 0.75f);  //底色-白灰
            levelIndex.effectColor = new Color(0.01f, 0.16f, 0.17f);     //字体颜色--黑绿

            if ((_levelId != 1) && null != littlePointSpr[1]) {
                littlePointSpr[0].spriteName = "Btn_Checkpoint  S3";
                littlePointSpr[1].spriteName = "Btn_Checkpoint  S3";
            }
        }
    }

    /// <summary>
    /// //改变字和颜色，加载图片
    /// </summary>
    public void ShowNextLevel(int _levelId, bool _state = true) {
        // Shows a reached level that has no stars yet. _state picks between the unlocked style and
        // the grey style.
        bgStarRootObj.SetActive(false);

        levelID = _levelId;
        for (int i = 0; i < 3; i++) {
            starSpr[i].gameObject.SetActive(false);
        }

        showButtonSpr(_state, _levelId);
        showBossIcon(levelID);
        apearModelIcon(false);
    }

    /// <summary>
    /// Replaces the serialized point references with sprites supplied by the caller. The unlock
    /// chain and apearModelIcon read these two entries.
    /// </summary>
    public void SetLittlePoint(UISprite _spr1, UISprite _spr2) {
        littlePointSpr[0] = _spr1;
        littlePointSpr[1] = _spr2;
    }
    #endregion

    #region 投头BOSS

    /// <summary>
    /// 显示BOSS 怪物球
    /// </summary>
    private void showBossIcon(int _levelId) {
        // The config is cached in levelConfig for UpdateBossIcon. Only one portrait is created per
        // button, so repeat calls return early once bossIconObj exists.
        levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(levelID);
        if (null != levelConfig && ExLevelGoalType.IsBoss(levelConfig.MajorGoal)) {
            if (null != bossIconObj) {
                return;
            }
            UnityEngine.Object bossIconPrefab = Resources.Load("Prefabs/Level/BossIcon");
            bossIconObj = (GameObject)(Instantiate(bossIconPrefab, Vector3.zero, Quaternion.identity));
            bossIcon = bossIconObj.GetComponent<BossIcon>();

            //选择赋值
            if (levelConfig.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_WOLF) {
                bossIcon.SetBossIcon("Boss_Huanxiong");
            }
            else if (levelConfig.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_QIANG) {
                bossIcon.SetBossIcon("Boss_Qiangge");
            }
            else if (levelConfig.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_SNAKE) {
                bossIcon.SetBossIcon("Boss_Shejing");
            }
            else if (levelConfig.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_NEW) {
                bossIcon.SetBossIcon("Boss_HuiTailang");
            }

            // If the boss suit is not unlocked yet, the icon also marks whether its cloth sits in
            // one of the current jewel boxes.
            bool suitIsUnlock = Singleton<SuitManager>.Instance.SuitIsUnlock(levelConfig.ClothID);
            bool haveCloth = false;
            if (!suitIsUnlock) {
                haveCloth = clothIsInBox(levelConfig.ClothID);
            }

            //显示武器小图标
            bossIcon.UpdateClothShow(suitIsUnlock, haveCloth);
            //设置物体的父物体及位置
            bossIconObj.transform.parent = this.transform;
            bossIconObj.transform.localPosition = new Vector3(0f, 58f, 0f);
            bossIconObj.transform.localScale = Vector3.one;

            // The portrait takes the level number's place, so the label is cleared; normal levels
            // show the number instead.
            ExMethod.SetText(levelIndex, string.Empty);
        }
        //如果是普通关卡，则选择显示
        else {
            ExMethod.SetText(levelIndex, levelID);
        }
    }
    /// <summary>
    /// Checks box slots 0 to 3 from the panel. Only boxes of JEWEL type are searched, and the
    /// method returns true on the first content key that matches.
    /// </summary>
    private bool clothIsInBox(ChipType _type) {
        for (int i = 0; i < 4; i++) {
            BoxData tBoxData = LevelChoicePanelLogic.m_pIns.GetLevelBoxData((BOX_INDEX_TYPE)i);
            if (null != tBoxData && tBoxData.CurBoxType == BOX_TYPE.JEWEL) {
                foreach (var item in tBoxData.BoxContentMap) {
                    if (item.Key == _type) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 更新BOSS 图标图片，换装备后触发
    /// </summary>
    public void UpdateBossIcon() {
        // levelConfig stays null until showBossIcon has run, and then there is no portrait to
        // refresh.
        if (null == levelConfig) {
            return;
        }
        if (ExLevelGoalType.IsBoss(levelConfig.MajorGoal)) {
            bool suitIsUnlock = Singleton<SuitManager>.Instance.SuitIsUnlock(levelConfig.ClothID);
            bool haveCloth = false;
            if (!suitIsUnlock) {
                haveCloth = clothIsInBox(levelConfig.ClothID);
            }

            bossIcon.UpdateClothShow(suitIsUnlock, haveCloth);
        }
    }

    #endregion

    #region 佩饰动画

    [SerializeField]
    private Animation buttonAnim;					//按钮动画

    private GameObject tLevelOrnamentObj;					//佩饰动画上的闪光
    private LevelOrnamentAnim tAnim;						//闪烁光动画脚本
    private GameObject bossIconObj;							//BOSS 怪物球
    private BossIcon bossIcon;							//BOSS 怪物球脚本

    #region 播放小点1,小2,大点动画

    private bool needContinue {
        get {
            return _needContinue;
        }
        set {
            _needContinue = value;
        }
    }
    private bool _needContinue;

    private LevelConfig levelConfig;
    void Start() {

    }

    /// <summary>
    /// Resumes a chain that stopped at the ornament reveal, unless the ornament click is forced.
    /// playIndex 2 continues from the second point and playIndex 1 from the big button, each after
    /// 0.4 s.
    /// </summary>
    void OnEnable() {

        if (needContinue && !LevelChoicePanelLogic.m_pIns.OrnamentForceClick) {
            needContinue = false;
            switch (playIndex) {
                case 2:
                    Singleton<InvokeManager>.Instance.Invoke(0.4f,this.play2Littlepoint);
                    break;
                case 1:
                    Singleton<InvokeManager>.Instance.Invoke(0.4f, this.playBigPoint);
                    break;
            }
        }

        // After a star animation, restores alpha, scale and a fixed local position on any star
        // left partly faded.
        if (isHavePlayed && !isReset) {
            for (int i = 0; i < starAnim.Length; i++) {
                if (starAnim[i].gameObject.GetComponent<UISprite>().alpha != 1) {
                    starAnim[i].gameObject.GetComponent<UISprite>().alpha = 1;
                    starAnim[i].gameObject.transform.localScale = Vector2.one;
                    starAnim[i].gameObject.transform.localPosition = new Vector3(-30.81929f, -34.56926f);

                }
            }
        }
    }
    #endregion

    /// <summary>
    /// The Offset of an ornament queued for the unlock chain. It is -1 when the ornament was shown
    /// without animation.
    /// </summary>
    int playIndex = -1;
    /// <summary>
    /// First step of the unlock chain, which level 1 skips. apearModelIcon(true) creates the
    /// ornament hidden and sets playIndex.
    /// </summary>
    public void playNextAnim() {
        if (1 == levelID) {
            return;
        }
        if (0 == levelID / 8 || 2 == levelID / 8) {
            littlePointSpr[0].spriteName = "Btn_Checkpoint  S1";
        }
        else {
            littlePointSpr[0].spriteName = "Btn_Checkpoint  S1";
        }

        apearModelIcon(true);

        GameObject starLightEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELLITTLEBUTTON);
        starLightEffect.transform.parent = littlePointSpr[0].transform;
        starLightEffect.transform.localPosition = Vector3.zero;
        // The spawned effect is destroyed after 1 s. The chain waits 0.8 s between points.
        Destroy(starLightEffect, 1.0f);
        SoundController.m_pIns.PlaySoundByName("Sound_LevelPointS");
        // An ornament on the first point (Offset 2) is revealed here, and the chain halts until
        // OnEnable.
        if (2 == playIndex) {
            checkAppear();
            needContinue = true;
        }
        else {
            Singleton<InvokeManager>.Instance.Invoke(0.8f,this.play2Littlepoint);
        }
    }

    private void play2Littlepoint() {
        if (0 == levelID / 8 || 2 == levelID / 8) {
            littlePointSpr[1].spriteName = "Btn_Checkpoint  S1";
        }
        else {
            littlePointSpr[1].spriteName = "Btn_Checkpoint  S1";
        }

        GameObject starLightEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELLITTLEBUTTON);
        starLightEffect.transform.parent = littlePointSpr[1].transform;
        starLightEffect.transform.localPosition = Vector3.zero;
        Destroy(starLightEffect, 1.0f);
        SoundController.m_pIns.PlaySoundByName("Sound_LevelPointS");
        // An ornament on the second point (Offset 1) halts the chain here; otherwise the big
        // button follows after 0.8 s.
        if (1 == playIndex) {
            checkAppear();
            needContinue = true;
        }
        else {
            Singleton<InvokeManager>.Instance.Invoke(0.8f, this.playBigPoint);
        }
    }

    private void playBigPoint() {

        SoundController.m_pIns.PlaySoundByName("Sound_LevelPointL");
        buttonAnim.Play();
        // Switches the button to its unlocked look. The panel is also told where the current-level
        // effect belongs.
        ShowNextLevel(levelID, true);

        GameObject starLightEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELBIGBUTTON);
        starLightEffect.transform.parent = buttonSpr.transform;
        starLightEffect.transform.localPosition = Vector3.zero;
        Destroy(starLightEffect, 1.0f);

        LevelChoicePanelLogic.m_pIns.SetCurLevelEffPos(levelID);
        // An ornament on the button itself (Offset 0) is revealed after the big button.
        if (0 == playIndex) {
            checkAppear();
        }
    }

    /// <summary>
    /// 流光播放细节
    /// </summary>
    /// <param name="_playAnim"></param>
    private void apearModelIcon(bool _playAnim) {
        // Nothing happens for a level without ornament info, or when either point already has
        // children (an ornament or a live effect). In that case playIndex keeps its earlier value.
        LevelOrnament tInfo = Singleton<LevelOrnamentInfo>.Instance.GetOrnamentInfo(levelID);
        if (null == tInfo) {
            return;
        }
        if (littlePointSpr[0].transform.childCount != 0 || littlePointSpr[1].transform.childCount != 0) {
            return;
        }
        LevelOrnamentAnim t = Resources.Load<LevelOrnamentAnim>("Prefabs/Level/Ornament/" + tInfo.PrefabName.Trim());
        // Deactivating the loaded prefab makes the clone start inactive, so it is only enabled
        // after it has been parented and placed.
        t.gameObject.SetActive(false);
        tAnim = Instantiate(t, Vector3.zero, Quaternion.identity);
        tLevelOrnamentObj = tAnim.gameObject;

        switch (tInfo.Offset) {
            case 0:
                tLevelOrnamentObj.transform.parent = transform;
                break;
            case 1:
                tLevelOrnamentObj.transform.parent = littlePointSpr[1].transform;
                break;
            case 2:
                tLevelOrnamentObj.transform.parent = littlePointSpr[0].transform;
                break;
        }
        tLevelOrnamentObj.transform.localPosition = new Vector3(12f, 12f, 0f);
        tLevelOrnamentObj.transform.localScale = Vector3.one;
        tLevelOrnamentObj.SetActive(true);
        // IndexCount is post-incremented, so each ornament created gets the next index from the
        // panel.
        tAnim.Init(tInfo, LevelChoicePanelLogic.m_pIns.IndexCount++);
        // In animated mode the ornament stays hidden until checkAppear reveals it at the step
        // chosen by playIndex.
        if (_playAnim) {
            SoundController.m_pIns.PlaySoundByName("Sound_LevelPointM");
            tLevelOrnamentObj.SetActive(false);
            playIndex = tInfo.Offset;
        }
        else {
            playIndex = -1;
        }

    }

    /// <summary>
    /// Does nothing when no ornament was created. Otherwise it reveals the ornament and swaps the
    /// panel's current-level effect for a show effect.
    /// </summary>
    private void checkAppear() {
        if (null != tLevelOrnamentObj) {
            tLevelOrnamentObj.SetActive(true);
            tAnim.PlayAppearAinm();
            LevelChoicePanelLogic.m_pIns.HideCurLevelEff();
            GameObject starLightEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELMODELSHOW);
            starLightEffect.transform.parent = tLevelOrnamentObj.transform;
            starLightEffect.transform.localPosition = Vector3.zero;
            Destroy(starLightEffect, 1.0f);
        }
    }

    #endregion

    #region 星星飞行动画  

    [SerializeField]
    GameObject bgStarRootObj;                   //战斗结算星飞行面板

    [SerializeField]
    UISprite[] littlePointSpr = new UISprite[2];//关卡按钮外围装饰小点
    [SerializeField]
    Animation[] starAnim;                       //单个星级动画

    /// <summary>
    /// Index of the next star to play; it advances on each delayed call instead of being passed in.
    /// </summary>
    int starIndex;                  //实际需要显示的星数
    int stopStarNum;                //开始时显示的动画星数 

    /// <summary>
    /// 播放获星动画
    /// </summary>
    /// <param name="_starNum"></param>
    public void PlayStarAnim(int _starNum) {
        // Schedules one delayPlayStarAnim per earned star, at 0.3 s, 0.8 s and 1.3 s. Counts above
        // 3 schedule only three calls.
        bgStarRootObj.SetActive(true);
        //先灰掉所有
        for (int i = 0; i < starSpr.Length; i++) {
            starAnim[i].gameObject.SetActive(false);
        }
        //逐个启动
        for (int i = 0; i < _starNum; i++) {
            switch (i) {
                case 0:
                    Singleton<InvokeManager>.Instance.Invoke(0.3f,this.delayPlayStarAnim);
                    break;
                case 1:
                    Singleton<InvokeManager>.Instance.Invoke(0.8f, this.delayPlayStarAnim);
                    break;
                case 2:
                    Singleton<InvokeManager>.Instance.Invoke(1.3f, this.delayPlayStarAnim);
                    break;
            }
        }
        stopStarNum = _starNum;     //保存得星数

    }
    private void delayPlayStarAnim() {
        starAnim[starIndex].gameObject.SetActive(true);
        starAnim[starIndex].Play();
        if (!isHavePlayed) {
            isHavePlayed = true;
        }
        // Once this star's clip length has passed, showStarCallback swaps the animated star for
        // its static sprite.
        Singleton<InvokeManagerWithParam<int, bool>>.Instance.Invoke(starAnim[starIndex].clip.length, this.showStarCallback, starIndex, false);
        
        GameObject starLightEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELBUTTONSTAR);
        starLightEffect.transform.parent = starAnim[starIndex].transform;
        starLightEffect.transform.localPosition = Vector3.zero;
        Destroy(starLightEffect, 1.0f);
        starIndex++;

        // After the last earned star, every star animation object is turned on, both counters are
        // reset for the next result, and the panel starts the star flight.
        if (stopStarNum == starIndex) {
            bgStarRootObj.SetActive(false);

            //循环启动星级
            for (int i = 0; i < starAnim.Length; i++) {
                starAnim[i].gameObject.SetActive(true);
            }
            stopStarNum = 0;
            starIndex = 0;
            LevelChoicePanelLogic.m_pIns.ShowStarFly();

        }

    }
    private void showStarCallback(int _starIndex, bool _param) {
        // The object is switched off and on again right after Stop, and then the static star
        // sprite is shown.
        starAnim[_starIndex].Stop();
        starAnim[_starIndex].gameObject.SetActive(false);
        starAnim[_starIndex].gameObject.SetActive(true);
        starSpr[_starIndex].gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// 强制停止当前的回调
    /// </summary>
    public void ForceLeaveChoicePanel() {
        // CancelInvoke returns how many pending calls were removed. Each cancelled step is run
        // now, so the button reaches its final look before the panel closes.
        int haveInvoke = 0;
        haveInvoke = Singleton<InvokeManager>.Instance.CancelInvoke(this.playBigPoint, false);
        if (haveInvoke != 0) {
            this.playBigPoint();
        }

        haveInvoke = Singleton<InvokeManager>.Instance.CancelInvoke(this.play2Littlepoint, false);
        if (haveInvoke != 0) {
            this.play2Littlepoint();
        }
        haveInvoke = Singleton<InvokeManager>.Instance.CancelInvoke(this.delayPlayStarAnim, true);
        // Runs one star step for each cancelled call, so starIndex advances exactly as the timed
        // calls would have.
        while (haveInvoke-- > 0)
        {
            this.delayPlayStarAnim();
        }
        // Pending star callbacks are flushed at once, so every played star ends on its static
        // sprite.
        Singleton<InvokeManagerWithParam<int, bool>>.Instance.InvokeRightNow(this.showStarCallback, true);
    }
}
