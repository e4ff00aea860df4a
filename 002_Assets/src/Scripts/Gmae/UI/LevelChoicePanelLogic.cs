/*
 * Builds and drives the level-selection map from saved progress. Awake instantiates a button under
 * each root slot while level content exists, gives each button its look, and parks a marker effect
 * on the current level. UpdateLevelButtonState stores a level result, and the next OnEnable after
 * UpdateMapShow plays its star animation. ShowStarFly then chains box-fly and star-fly tweens
 * through InvokeManager timers. CounldForceLeavePanel runs or cancels those pending timers at
 * once, so leaving mid-animation still completes their effects. OrnamentForceClick and FromIndex
 * are persisted through LocalInfoLogic, and the currency labels follow currency change events
 * while the panel is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//选关界面逻辑
public class LevelChoicePanelLogic : BaseWin
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static LevelChoicePanelLogic m_pIns = null;
	public UISprite BG;
	/// <summary>
	/// Highest level id handled; reaching it hides the current-level marker and caps next-level
	/// animations.
	/// </summary>
	public static readonly int LEVELCOUNT = 60;
    /// <summary>
    /// Fixed local position (in endPosObj space) that starFlyEndPos is returned to before and after
    /// star tweens are set up.
    /// </summary>
    readonly static Vector3 STARFLYRESETPOS = new Vector3(46f, 301f, 0f);
	static int SCENENUM = 2;
	/// <summary>
	/// Set only by UpdateMapShow; OnEnable runs its reward part only when true, and OnDisable
	/// clears it, so one refresh plays the sequence once.
	/// </summary>
	bool couldEnable;
	[SerializeField]
	GameObject[] levelRootObj = null;
	[SerializeField]
	UISprite[] littlePointObj = null;

	/// <summary>
	/// Built buttons in level order, indexed by levelId-1.
	/// </summary>
	List<LevelButton> levelButtonList=new List<LevelButton>();
	BoxPanelLogic curBoxPanelLogic;
	/// <summary>
	/// Result stored by UpdateLevelButtonState and read by the next OnEnable that passes the
	/// couldEnable check.
	/// </summary>
	LevelRunningInfo animInfo;
	/// <summary>
	/// Request to play the opening animation on button animLevelId; whichever of ShowStarFly or
	/// delayPlayAnim plays it clears the flag.
	/// </summary>
	bool showNextAnim;
	int animLevelId;
	[SerializeField]
	Transform curLevelEff=null;

	FullBoxTip fullBoxTipObj;
	FingerRootManager curFingerRootManager;
	FullBoxWarningTip fullBoxWarningTipObj;

	[SerializeField]
	TweenPosition[] starFlyTween=null;
	[SerializeField]
	TweenScale[] starFlyTween_s=null;
	[SerializeField]
	Transform[] starFormPos=null;
	[SerializeField]
	Transform starRoot=null;
	[SerializeField]
	Transform starResetPos=null;
	[SerializeField]
	Transform starFlyEndPos=null;
	
	int totalStarNum;
	/// <summary>
	/// Button index of the level whose stars are animated; ShowStarFly also starts the flying box
	/// from it.
	/// </summary>
	int butIndex;
	int starCount;

	public bool NeedGetStar;

	/// <summary>
	/// Next star tween to start; reset to 0 by ShowStarFly and advanced by each delayPlayAnim call.
	/// </summary>
	int animIndex;

	[SerializeField]
	Animation boxAnim=null;

	//需要飞宝箱的情况
	BOX_TYPE flyBoxType;
	/// <summary>
	/// Set by SetFlyBox and consumed by the next ShowStarFly.
	/// </summary>
	bool needFlyBox;
	[SerializeField]
	TweenPosition boxTween=null;
	[SerializeField]
	GameObject[] boxFlyObj=null;
	[SerializeField]
	Transform boxFlyStartPos=null;
	[SerializeField]
	Transform[] boxFlyEndPos=null;
	[SerializeField]
	GameObject boxAnimObj=null;
	[SerializeField]
	GameObject endPosObj=null;
	[SerializeField]
	Animation boxFlyAnim=null;
	int flyBoxColumnIndex=0;

	[SerializeField]
	UISprite[] mapSpr=null;
	[SerializeField]
	Animation awardAnim=null;
	[SerializeField]
	Transform awardMaskTrans=null;
	[SerializeField]
	UISprite currencyTypeSpr=null;
	[SerializeField]
	UILabel currencyNumTxt = null;
	public ShowcaseAwardItem[] ShowcaseItems;
	[SerializeField]
	Transform[] specialEffTrans=null;

	//超出屏幕显示箭头
	[SerializeField]
	Transform upTrans=null;
	[SerializeField]
	Transform downTrans=null;
	[SerializeField]
	UIScrollView scrollView=null;

	public UILabel TotalCoinsTxt;
	public UILabel TotalGemsTxt;

	bool ornamentForceClick;
	public int IndexCount;

	[SerializeField]
	protected NGUIButton floatGiftBtn=null;
	int fromIndex=-1;

	void Awake()
	{
		m_pIns = this;
		ornamentForceClick = LocalInfoLogic.m_pIns.GetBool("OrnamentForceClick", false);

		fromIndex = LocalInfoLogic.m_pIns.GetInt("FromIndex", -1);

		// Box panel is initialised before loadLevelButton, whose RestoreProgress reads box 1 and
		// clears box column 0.
		CurBoxPanelLogic.InitShow();
		loadLevelButton();

		firstLoginSet();

		selfadaption();
	}

	public void Invoke_Return()
	{
		if(!CounldForceLeavePanel())
		{
			return;
		}
		Singleton<UpgradeTutorial>.Instance.LevelChoiceReturnTutorial();
	}

	//关卡界面状态刷新

	public void UpdateMapShow()
	{
		// Disabling first runs OnDisable with the old flag; setting couldEnable in between makes
		// the following OnEnable run the star, currency and showcase part.
		this.gameObject.SetActive(false);
		couldEnable = true;
		this.gameObject.SetActive(true);
	}

	public BoxPanelLogic CurBoxPanelLogic
	{
		get 
		{
			// Cached on first use from the same GameObject.
			if(null == curBoxPanelLogic)
			{
				curBoxPanelLogic = this.GetComponent<BoxPanelLogic>();
			}
			return curBoxPanelLogic;
		}
	}

	public void RestoreProgress()
	{
		// Saved LV_2 tutorial stage: box 1's contents are paid out directly, column 0 is emptied,
		// progress is set to 1, and both persisted flags are reset.
		if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
		{
			Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.ClearStar(3);
			BoxData tempBox = CurBoxPanelLogic.GetLevelBoxData(BOX_INDEX_TYPE.BOX_INDEX_1);
			if(tempBox != null)
			{
				foreach (KeyValuePair<ChipType, int> item in tempBox.BoxContentMap) 
				{
					GameRunningData.m_pIns.AcceptReward(item);//奖励
				}
			}
			CurBoxPanelLogic.ClearBoxColumn(0);
			Singleton<LevelRunningInfoManager>.Instance.SetLevelProgress(1);
			OrnamentForceClick = false;
			FromIndex = -1;
		}
	}

	//载入等级按钮
	void loadLevelButton()
	{
        RestoreProgress();
        LevelButton levelObj = Resources.Load<LevelButton>("Prefabs/Level/LevelBtn");	//载入等级按钮

        int levelNum = 0;
        
        // Highest level reached; 0 means no level has been played.
        int curLevel = (int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress);

        int levelIndex = 1;
		// Ends at the first level id with no content info or no root slot, so levelNum counts the
		// buttons actually built.
		for(; ;levelIndex++)
		{
			if(Singleton<BoxContentManager>.Instance.GetLevelInfo(levelIndex) == null)
			{
				break;
			}
			if(levelRootObj.Length <= (levelIndex - 1))
			{
				break;
			}
			LevelButton curLevelButton = (LevelButton)GameObject.Instantiate (levelObj,Vector3.zero, Quaternion.identity);
			curLevelButton.transform.parent = levelRootObj[levelIndex - 1].transform;
			curLevelButton.transform.localPosition = Vector3.zero;
			curLevelButton.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			curLevelButton.InitLevelChoiceInfo(this);

            LevelRunningInfo curLevelRunningInfo = Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(levelIndex);
			
			// Level 1 has no dots before it; level 3, for example, takes dots 2 and 3.
			if(levelIndex != 1)
			{
				curLevelButton.SetLittlePoint(littlePointObj[(levelIndex - 2)*2],littlePointObj[(levelIndex - 2)*2+1]);
			}

			
			// Example with curLevel 4 and level 4 holding STAR_1: levels 1–4 show their records,
			// level 5 shows as next (animated unless OrnamentForceClick), and 6 onward get Init by
			// id. Without that star, level 5 also gets Init by id.
			if(levelIndex == 1 && curLevel == 0)
			{
				curLevelButton.ShowNextLevel(levelIndex, true);
			}
			else if(levelIndex > curLevel)
			{
				if(curLevel == (levelIndex - 1) && Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(levelIndex-1) != null && (Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(levelIndex-1).LevelStar & STAR_TYPE.STAR_1)==STAR_TYPE.STAR_1)
				{
					curLevelButton.ShowNextLevel(levelIndex,!OrnamentForceClick);
				}
				else
				{
					curLevelButton.Init(levelIndex);
				}
			}
			else 
			{
				curLevelButton.Init(curLevelRunningInfo);
			}

			levelButtonList.Add(curLevelButton);


			levelNum++;
		}

		// Blanks dots past the last built gap: with levelNum 10, indices up to 17 stay and 18
		// onward are emptied.
		for(int i=littlePointObj.Length-1; i>(levelNum - 2)*2+1; i--)
		{
			littlePointObj[i].spriteName = string.Empty;
		}

		#region 放置特效

		LevelRunningInfo curLevelInfo=Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(curLevel);
		// Last level whose first star is earned. Progress 5 with STAR_1 gives 5, so the marker
		// goes to level 6. Without it, the value is 4 and the marker goes to level 5. Progress 0
		// puts the marker on level 1.
		int effLevel=0;
		if(curLevel == 0)
		{
			effLevel=0;
		}
		else if(curLevelInfo==null)
		{
			effLevel=curLevel - 1;
		}
		else if((Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(curLevel).LevelStar & STAR_TYPE.STAR_1)==STAR_TYPE.STAR_1)
		{
			effLevel=curLevel;
		}
		else
		{
			effLevel=curLevel-1;
		}

		// No next level once effLevel reaches LEVELCOUNT; the marker also stays hidden while
		// OrnamentForceClick is set.
		if(effLevel >= LEVELCOUNT)
		{
			HideCurLevelEff();
		}
		else if(!OrnamentForceClick)
		{
			SetCurLevelEffPos(effLevel + 1);
		}
		else
		{
			HideCurLevelEff();
		}

		#endregion

		refurbishUnlockShow();
    }

    //等级按钮经历完状态后的按钮刷新
    public void UpdateLevelButtonState(LevelRunningInfo _runningInfo)
	{
		// Makes the next enabled OnEnable play the star animation for animInfo.
		Singleton<GameRunningInfo>.Instance.PlayStarAnim = true;
		animInfo = _runningInfo;
		#region 等级开锁按钮
		LevelRunningInfo tempInfo=Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(_runningInfo.LevelId);
		// The button is updated only when no record exists or the new star value is not lower than
		// the stored one.
		if(tempInfo == null || _runningInfo.LevelStar >= tempInfo.LevelStar)
		{
			levelButtonList[_runningInfo.LevelId - 1].ShowLevelState(_runningInfo);//更新等级按钮
		}
        #endregion

		#region 播放下一关开启动画
		// The opening animation is queued only when the finished level is the current progress
		// level and has its first star.
		if(_runningInfo.LevelId == (int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress) 
		   && (_runningInfo.LevelStar & STAR_TYPE.STAR_1)==STAR_TYPE.STAR_1)
		{
			if(!OrnamentForceClick)//如果之前第一星的动画已经播放过，这次不需要播放
			{
				showNextAnim=true;
			}
			animLevelId=_runningInfo.LevelId + 1;//动画等级赋值

			refurbishUnlockShow();
		}
		#endregion
	}



	void OnEnable()
	{
		// Random.Range(1,101) yields 1..100, so FloatGiftPro 30 shows the gift about 30% of the
		// time; it is never shown during the tutorial.
		Singleton<FloatGiftClient>.Instance.RefreshShow(floatGiftBtn,!Singleton<TutorialControl>.Instance.IsTutorialEnable 
		                                                &&
		                                                Singleton<RoleGiftManager>.Instance.EnableShowFloatGift 
		                                                && 
		                                                UnityEngine.Random.Range(1,101) <= GameRunningData.m_pIns.FloatGiftPro);

		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			BanMapScroll();
		}
		else
		{
			ResetMapScroll();
			// One-shot jump to the progress level; the flag is cleared after use.
			if(GameRunningData.m_pIns.AutoFixMapPos)
			{
				FixMapPos((int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress);
				GameRunningData.m_pIns.AutoFixMapPos = false;
			}
		}

		// Everything below runs only after UpdateMapShow set couldEnable.
		if(!couldEnable)
		{
			return;
		}
		for (int i = 0; i < starFlyTween.Length; i++) 
		{
			starFlyTween[i].gameObject.SetActive(false);//一开始先隐藏所有的星星
		}

		//播放获得星星的动画
		if(Singleton<GameRunningInfo>.Instance.PlayStarAnim)
		{
			// butIndex and starCount are kept for ShowStarFly.
			butIndex = animInfo.LevelId-1;
			starCount = animInfo.LevelStar.GetStarCount();
			if(levelButtonList.Count > butIndex)
			{
				levelButtonList[butIndex].PlayStarAnim(starCount);//播放获得某个星星的动画效果
			}
			Singleton<GameRunningInfo>.Instance.PlayStarAnim = false;
		}

		Singleton<PrixLogic>.Instance.GameFinish_Rank ();

		bindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);

		updateBossIcon();

		#region 关卡进度达到60关时，60关第一星完成后，屏蔽进度特效
		int tempLevel=(int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress);
		LevelRunningInfo tempLevelInfo=Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(tempLevel);
		if((tempLevel >= LEVELCOUNT) && tempLevelInfo != null && (tempLevelInfo.LevelStar & STAR_TYPE.STAR_1)==STAR_TYPE.STAR_1)
		{
			HideCurLevelEff();
		}
		#endregion

		// Checked first against the locally known time, then again when server time arrives;
		// OnDisable removes the handler.
		refreshShowcase(Singleton<ServerTimeManager>.Instance.CurTime);
		ServerTime.OnGetServerTimeSuccess += HandleOnGetServerTimeSuccess;

		// Column stays locked until closeBox sets CanBeUnlocked back to true.
		if(needFlyBox)
		{
			CurBoxPanelLogic.BoxColumn[flyBoxColumnIndex].CanBeUnlocked = false;
		}
	}

	public void FixMapPos(int _levelProgress)
	{
		int tempLevel=(int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress);

		// The requested level is capped at current progress.
		if(_levelProgress <=tempLevel)
		{
			tempLevel = _levelProgress;
		}

		LevelRunningInfo tempInfo=Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(tempLevel);

		// Targets the root at index level-2, the button one below the level: progress 5 scrolls to
		// level 4's root.
		tempLevel -= 2;

		if(tempLevel < 0)
		{
			tempLevel = 0;
		}
		
		float levelButtonRange = levelRootObj[levelRootObj.Length-1].transform.position.y - levelRootObj[0].transform.position.y;

		int tempIndex= tempLevel >= levelRootObj.Length ? levelRootObj.Length-1 : tempLevel;

		float distanceToBottom = levelRootObj[tempIndex].transform.position.y - levelRootObj[0].transform.position.y;

		// Fraction of the vertical span from the first root, inverted. If the roots span 3000
		// units and the target is 600 above the first, the value is 1 - 0.2 = 0.8.
		scrollView.verticalScrollBar.value=1 - distanceToBottom/levelButtonRange;
	}

	public void HandleOnGetServerTimeSuccess(string[] strs)
	{
		// The first string is parsed as the current time.
		refreshShowcase(DateTime.Parse(strs[0]));
	}


	void refreshShowcase(DateTime _curTime)
	{
		string lastRefershTimeStr = LocalInfoLogic.m_pIns.GetString("LastRefershTimeStr", string.Empty);
		// The first call only stores the time. Later calls refresh all bubbles once 8 or more
		// hours have passed since the stored time (8.5 hours does, 7.9 does not) and restart the
		// window.
		if(string.Empty == lastRefershTimeStr)
		{
			LocalInfoLogic.m_pIns.SetString("LastRefershTimeStr",_curTime.ToString());
		}
		else
		{
			DateTime lastTime = DateTime.Parse(lastRefershTimeStr);
			if(_curTime.Subtract(lastTime).TotalHours >= 8)
			{
				showShowcase(true);
				LocalInfoLogic.m_pIns.SetString("LastRefershTimeStr",_curTime.ToString());
			}
		}
	}

	void updateBossIcon()
	{
		for(int i=0;i<levelButtonList.Count;i++)
		{
			levelButtonList[i].UpdateBossIcon();
		}
	}

	#region setCurEff
	public void SetCurLevelEffPos(int _levelId)
	{
		// Ignored when the id is beyond the built buttons; otherwise the marker is reparented onto
		// that button's centre.
		if(levelButtonList.Count > (_levelId - 1))
		{
			curLevelEff.parent = levelButtonList[_levelId - 1].transform;
			curLevelEff.localPosition = Vector3.zero;
		}
	}

	public void HideCurLevelEff()
	{
		// Moved to a far local offset rather than deactivated, so SetCurLevelEffPos only needs to
		// reparent it.
		curLevelEff.localPosition = new Vector3(1000,1000,0);
	}
	#endregion

	#region 关于满盒子处理
	public FullBoxTip FullBoxTipObj
	{
		get 
		{
			if(null == fullBoxTipObj)
			{
				fullBoxTipObj = PopPackageLogic.m_pIns.RegistTip<FullBoxTip>("FullBoxTip");
				fullBoxTipObj.Init(this);
			}

			return fullBoxTipObj;
		}
	}

    public void ShowOldFullBoxTip(Action _yesCallBack)
	{
		FullBoxTipObj.Show (_yesCallBack);
		showBoxTipFinger ();
	}

	public void ShowFullBoxTip(Action _yesCallBack)
	{
		FullBoxWarningTipObj.Show (_yesCallBack);
		showBoxTipFinger ();
	}

	public void HideTips()
	{
		// AllowEnterLevelWhenFull decides which tip is showing: the old tip is declined, otherwise
		// the warning tip is accepted.
		if(Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull)
		{
			FullBoxTipObj.Invoke_NO();
		}
		else
		{
			FullBoxWarningTipObj.Invoke_Yes();
		}
	}

	public void ChangeTipMaskScale(GameObject _mask,Vector3 _scale)
	{
		_mask.transform.localScale = _scale;
	}

	/// <summary>
	/// Finger priority: first box in enum-name order whose state is UNLOCK; else, if boxes are
	/// timing, the lowest box without timing, but only while the timing count is below VIP level +
	/// 1 (VIP 1 with one timing box points, with two does not); else the lowest-level box.
	/// </summary>
	void showBoxTipFinger()
	{
		string[] boxIndexNames = Enum.GetNames(typeof(BOX_INDEX_TYPE));
		BOX_INDEX_TYPE curBoxIndex = BOX_INDEX_TYPE.BOX_INDEX_1;

		for(int i = 0,len = boxIndexNames.Length; i < len; i++)
		{
			curBoxIndex = boxIndexNames[i].Convert2EnumType<BOX_INDEX_TYPE>();
			if(BOX_STATE_TYPE.UNLOCK == Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetOwnBox(curBoxIndex).CurState)
			{
				CurFingerRootManager.ShowFinger(curBoxIndex);
				return;
			}
		}

		if(Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetTimingBoxNum() > 0)
		{
			int timingBox = Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetTimingBoxNum();
			int last = Singleton<VipRunningData>.Instance.CurVipLevel + 1 - (timingBox);
			BoxData box = null;

			if(last > 0)//vip还没满级的情况下
			{
				box  = Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetLowestWithoutTiming();
				if(box != null)
				{
					CurFingerRootManager.ShowFinger(box.CurIndex);
				}
			}
		}
		else
		{
			BoxData box = Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GerLowestLevelBox(false);

			CurFingerRootManager.ShowFinger(box.CurIndex);
		}
	}

	public void HideFingerTip()
	{
		CurFingerRootManager.HideFinger();
	}

	public FingerRootManager CurFingerRootManager
	{
		get 
		{
			if(null == curFingerRootManager)
			{
				curFingerRootManager = this.GetComponent<FingerRootManager>();
			}

			return curFingerRootManager;
		}
	}

	public FullBoxWarningTip FullBoxWarningTipObj
	{
		get 
		{
			if(null == fullBoxWarningTipObj)
			{
				fullBoxWarningTipObj = PopPackageLogic.m_pIns.RegistTip<FullBoxWarningTip>("FullBoxWarningTip");
				fullBoxWarningTipObj.Init(this);
			}
			
			return fullBoxWarningTipObj;
		}
	}
	#endregion

	public bool CounldForceLeavePanel()
	{
		// In tutorial stage LV_1 it returns at once and pending animations are left running.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
		{
			return true;
		}
		for(int i=0;i< levelButtonList.Count;i++)
		{
			levelButtonList[i].ForceLeaveChoicePanel();
		}

		int times=0;

		#region 强制退出造成的效果
		//强制执行动画
		times = Singleton<InvokeManager>.Instance.CancelInvoke(delayPlayAnim,true);
		while(times>0)
		{
			--times;
			delayPlayAnim();
		}

		//强制职星星效果	
		times = Singleton<InvokeManagerWithParam<int,bool>>.Instance.InvokeRightNow(starFlyAnimCallBack, true);

		//强制开宝箱
		times = Singleton<InvokeManager>.Instance.CancelInvoke(starFly,false);
		// A pending box-tween start or a pending close both end with the box closed immediately.
		if(times != 0)
		{
			closeBox();
		}
		else
		{
			times = Singleton<InvokeManager>.Instance.CancelInvoke(closeBox,false);
			if(times != 0)
			{
				closeBox();
			}
		}
		#endregion

		return true;
	}
	
	void starFly()
	{
		// Started after the appear clip; the finish callback set in ShowStarFly follows.
		boxTween.PlayForward();
	}

	public void ShowStarFly()
	{
		// The parent setter keeps world pose: the box is placed on the level button, then moved
		// under endPosObj at the same spot.
		if(needFlyBox)
		{
            int typeIndex=(int)flyBoxType;
			boxAnimObj.SetActive(true);
			boxAnimObj.transform.parent=levelButtonList[butIndex].transform;
			boxAnimObj.transform.localPosition=Vector3.zero;
			boxAnimObj.transform.parent=endPosObj.transform;
			
			boxTween.gameObject.SetActive(true);
			boxFlyObj[typeIndex].SetActive(true);
			boxTween.transform.localPosition=boxFlyStartPos.localPosition;
			boxTween.from=boxFlyStartPos.localPosition;
			// Temporarily under boxAnimObj so the tween target's localPosition is read in that
			// space; it is put back under endPosObj below.
			boxFlyEndPos[flyBoxColumnIndex].parent=boxAnimObj.transform;
			boxTween.to=boxFlyEndPos[flyBoxColumnIndex].localPosition;
			boxTween.ResetToBeginning();
			
			// Tutorial stage LV_1 hands the finished flight to the unlock tutorial; otherwise
			// ResetBoxFly plays the drop and closes the box.
			if(Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
			{
				boxTween.SetOnFinished(Singleton<UpgradeTutorial>.Instance.ForceUnlockBoxTutorial);
			}
			else
			{
				boxTween.SetOnFinished(ResetBoxFly);
			}
			
			boxFlyAnim.Play("LevelBoxApperAnim");
			
			needFlyBox=false;
			
			boxFlyEndPos[flyBoxColumnIndex].parent=endPosObj.transform;
			
			// 0.1 seconds after the appear clip ends, starFly starts the box tween.
			Singleton<InvokeManager>.Instance.Invoke(boxFlyAnim["LevelBoxApperAnim"].clip.length + 0.1f,starFly);
		}
		
		// Clears showNextAnim, so delayPlayAnim's end check does nothing for this result.
		if(showNextAnim && animLevelId<=LEVELCOUNT)
		{
			levelButtonList[animLevelId - 1].playNextAnim();
			showNextAnim=false;
		}
		
		
		#region 星星效果
		// Stars are skipped in these states, but the box flight above has already started.
		if(	DAILY_BOX_STATE.TIMING == Singleton<DailyBoxData>.Instance.CurDailyBoxStar.CurBoxState
		   || Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.StarState)
		{
			return;
		}


		animIndex = 0;
		totalStarNum=starCount;
		for(int i=0;i<starFlyTween.Length;i++)
		{
			starFlyTween[i].gameObject.SetActive(i < starCount);
		}
		
		starRoot.parent=levelButtonList[butIndex].transform;
		starRoot.localPosition=Vector3.zero;
		
		// The fixed position is set in endPosObj space, then the object is reparented under
		// starRoot, so its localPosition is the target in starRoot space.
		starFlyEndPos.parent=endPosObj.transform;
		starFlyEndPos.transform.localPosition=STARFLYRESETPOS;
		starFlyEndPos.parent=starRoot;
		
		
		float interval=0.1f;
		for(int i=0;i<starCount;i++)
		{
			// Star i starts at 0.1 + 0.5*(i+1) seconds: 0.6, 1.1 and 1.6 for three stars. Each
			// timer uses animIndex, not i, so stars start in order.
			interval+=0.5f;
			
			starFlyTween[i].gameObject.SetActive(true);
			starFlyTween[i].transform.localPosition=starFormPos[i].localPosition;
			starFlyTween[i].from=starFormPos[i].localPosition;
			starFlyTween[i].to=starFlyEndPos.localPosition;
			
			Singleton<InvokeManager>.Instance.Invoke(interval,delayPlayAnim);
		}
		starFlyEndPos.parent=endPosObj.transform;
		starFlyEndPos.transform.localPosition=STARFLYRESETPOS;
		
		#endregion
    }

	void delayPlayAnim()
	{
        starFlyTween[animIndex].ResetToBeginning();
		starFlyTween[animIndex].PlayForward();

		starFlyTween_s[animIndex].ResetToBeginning();
		starFlyTween_s[animIndex].PlayForward();

		// The callback fires when this star's tween finishes (duration plus delay).
		Singleton<InvokeManagerWithParam<int,bool>>.Instance.Invoke(starFlyTween[animIndex].duration+starFlyTween[animIndex].delay,
		                                                            starFlyAnimCallBack,
		                                                            animIndex,
		                                                            true);
		animIndex++;
		
		// After the last star starts, any still-queued opening animation plays.
		if(animIndex==totalStarNum)
		{
			if(showNextAnim)
			{
				if(animLevelId<=LEVELCOUNT)
				{
					levelButtonList[animLevelId - 1].playNextAnim();
				}
				showNextAnim=false;
			}
		}
	}

	/// <summary>
	/// Hides the star, optionally plays the box animation, and reports one star to LevelFinishPanel
	/// per call.
	/// </summary>
	void starFlyAnimCallBack(int _index,bool _playBoxAnim)
    {
        starFlyTween[_index].gameObject.SetActive(false);
		if(_playBoxAnim)
		{
			boxAnim.Play();
		}

		LevelFinishPanel.m_pIns.GetLevelStar(1);
	}
	
	//设置宝箱飞行
	public void SetFlyBox(BOX_TYPE _boxType,int _boxColumn)
	{
		// Recorded for the next ShowStarFly; the column is told the flight started.
		needFlyBox=true;
		flyBoxType=_boxType;
		flyBoxColumnIndex=_boxColumn;
		CurBoxPanelLogic.BoxColumn[flyBoxColumnIndex].BoxFlyStart ();
	}
	
	public void ResetBoxFly()
	{
		boxFlyAnim.Play("LevelBoxDownAnim");

		// CounldForceLeavePanel can cancel this timer and run closeBox immediately.
		Singleton<InvokeManager>.Instance.Invoke(0.5f,closeBox);
	}
	
	void closeBox()
	{
		// All box sprites are hidden whatever type flew, then unlocking is re-enabled to match
		// OnEnable's lock.
		for(int i=0;i<boxFlyObj.Length;i++)
		{
			boxFlyObj[i].SetActive(false);
		}
		boxAnimObj.SetActive(false);
		CurBoxPanelLogic.BoxColumn[flyBoxColumnIndex].BoxFlyEnd();
		CurBoxPanelLogic.BoxColumn[flyBoxColumnIndex].CanBeUnlocked = true;
	}
	
	void OnDisable()
	{
		// Cleanup runs only after a refresh-enabled OnEnable, and clears the flag so it happens
		// once.
		if(!couldEnable)
		{
			return;
		}
		couldEnable = false;

        // Star objects are returned to their reset parent so they no longer follow a level button.
        starRoot.parent=starResetPos;
		starFlyEndPos.parent=starResetPos;
		awardMaskTrans.localScale=new Vector3(0,0,1f);

		deBindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);

		ServerTime.OnGetServerTimeSuccess -= HandleOnGetServerTimeSuccess;
    }

    void OnDestroy() {
        // Finishes pending animations before pushes are collected and tutorial cleanup runs.
        CounldForceLeavePanel();

        deBindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
        Push();
        CheckExit();
    }

    public void CheckExit()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			Debug.LogError(Singleton<TutorialControl>.Instance.TutorialProgress + "\t\t" + (
				CurBoxPanelLogic.GetLevelBoxData(BOX_INDEX_TYPE.BOX_INDEX_1) != null ? 
                CurBoxPanelLogic.GetLevelBoxData(BOX_INDEX_TYPE.BOX_INDEX_1).CurState.ToString() : string.Empty));

			// LV_1 empties column 0 and deletes the current level record. LV_2 pays out box 1's
			// contents if it is not yet UNLOCK.
			if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
			{
				CurBoxPanelLogic.ClearBoxColumn(0);
				LevelStatistic.m_pIns.CurLevelRunningInfo.DeleteData();
			}
			else if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
			{
				BoxData tempBox=CurBoxPanelLogic.GetLevelBoxData(BOX_INDEX_TYPE.BOX_INDEX_1);
				if(tempBox != null && tempBox.CurState != BOX_STATE_TYPE.UNLOCK)
				{
					foreach (KeyValuePair<ChipType, int> item in tempBox.BoxContentMap) 
					{
						GameRunningData.m_pIns.AcceptReward(item);//奖励
					}
				}
			}
		}
	}
	
	public void Push()
	{
		// Each collected string is handed to PGPushControl in order.
		IList<string> nTipInfoList = Singleton<BoxPush>.Instance.CollectPushStr();

		for(int i = 0,len = nTipInfoList.Count; i < len; ++i)
		{
			Singleton<PGPushControl>.Instance.SetPushInfo(nTipInfoList[i]);
		}


	}

	void selfadaption()
	{
		// Map sprites are stretched to the background's width.
		int bgWidth=BG.width;
		for(int i=0;i<mapSpr.Length;i++)
		{
			mapSpr[i].width=bgWidth;
		}
	}

	public void PlayAcceptAward(CURRENCY_TYPE _type,int _num)
	{
		currencyTypeSpr.SetSpriteDynamicMax(ATLAS_TYPE.AT_COMMON_ATLAS,
		                                    _type == CURRENCY_TYPE.GEM ? "Store_Gem" : "Store_Gold",
		                                    50);
		currencyNumTxt.SetText(_num);
		awardAnim.Play();
	}

	void firstLoginSet()
	{
		//如果是第一次，全部出来，其他的根据时间判断出还是不出来
		if( LocalInfoLogic.m_pIns.GetBool("FirstShowcase",true))
		{
			LocalInfoLogic.m_pIns.SetBool("FirstShowcase",false);
			showShowcase(true);
		}
		else
		{
			showShowcase(false);
		}
	}

	void showShowcase(bool _showAllBubb)
	{
		for(int i=0;i<ShowcaseItems.Length;i++)
		{
			ShowcaseItems[i].Refurbish(_showAllBubb);
		}
	}

	void refurbishUnlockShow()
	{
		int levelID = (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress;
		for(int i=0;i<ShowcaseItems.Length;i++)
		{
			// Each showcase item gets current progress and whether the finger animation is
			// showing.
			ShowcaseItems[i].RefurbishUnlockShow(levelID,DialogManager.m_pIns.IsFingerAnimShow);
		}
	}

	public void CheckSpecialEffect()
	{
	}

	public void BanMapScroll()
	{
		scrollView.enabled = false;
	}

	public void ResetMapScroll()
	{
		scrollView.enabled = true;
	}

	#region 统计信息显示
	void bindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
	{
		// Labels are set immediately, then follow change events; values are cast to int.
		updateCoinTxt((int)_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		updateGemTxt((int)_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += updateCoinTxt;
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += updateGemTxt;
	}
	
	void updateCoinTxt(int _strValue)
	{
		TotalCoinsTxt.SetText(_strValue);
	}
	
	void updateGemTxt(int _strValue)
	{
        TotalGemsTxt.SetText(_strValue);
	}

	void deBindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
	{
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange -= updateCoinTxt;
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange -= updateGemTxt;
	}
	#endregion

	public void Invoke_AddCoin()//货币按钮
	{

		// Pending animations finish first; during the tutorial the currency panel is not opened.
		if(!CounldForceLeavePanel())
		{
			return;
		}

		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		// This panel is recorded with PushPanel after the powerups panel is brought in.
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
		
	}
	
	public void Invoke_AddCandy()
	{

		if(!CounldForceLeavePanel())
		{
			return;
		}

		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
		
	}
	
	public void AutoOpenBox()
	{
		CurBoxPanelLogic.AutoOpenBox();
	}

	public void AutoUnlockBox()
	{
		CurBoxPanelLogic.AutoUnlockBox();
	}

	public BoxData GetLevelBoxData(BOX_INDEX_TYPE _index)
	{
		return CurBoxPanelLogic.GetLevelBoxData(_index);
	}

	public bool OrnamentForceClick
	{
		get{return ornamentForceClick;}
		set
		{
			// On a true-to-false change, the button after the last first-starred level replays its
			// opening. Progress 3 with STAR_1 gives index 3 (level 4); without it, index 2 (level
			// 3).
			if(ornamentForceClick && !value)
			{
				int tempLevel=(int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress);
				LevelRunningInfo tempInfo=Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(tempLevel);
				if(tempInfo!= null && (tempInfo.LevelStar & STAR_TYPE.STAR_1)==STAR_TYPE.STAR_1)
				{
				}
				else
				{
					tempLevel--;
				}
				if(tempLevel < 0) tempLevel = 0;
				
				if(levelButtonList.Count > tempLevel && tempLevel <= LEVELCOUNT)
				{
					levelButtonList[tempLevel].playNextAnim();
				}
			}
			ornamentForceClick=value;
			// Persisted on every set, so Awake restores it next time.
			LocalInfoLogic.m_pIns.SetBool("OrnamentForceClick",ornamentForceClick);
		}
	}

	public int FromIndex
	{
		get{return fromIndex;}
		set
		{
			fromIndex=value;
			// Persisted on every set; Awake reads it back with -1 as the default.
			LocalInfoLogic.m_pIns.SetInt("FromIndex",fromIndex);
		}
	}
}
