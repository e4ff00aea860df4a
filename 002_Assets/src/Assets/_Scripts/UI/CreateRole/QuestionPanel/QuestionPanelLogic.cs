/*
 * Runs a timed five-question quiz round on an NGUI panel, from spending a daily answer chance
 * through to the rewards. A start handler checks the stored chance count. Then answerNextQuestion
 * and Update drive each question through a staged cycle: show its score and coin, wait, shuffle
 * the options into slots, count down 20 seconds, react to a choice or a timeout, reveal the right
 * answer, and wait two seconds before the next one. The counters number and rightNumber, plus
 * several timer flags that Update reads every frame, are the shared state tying these steps
 * together. When number reaches the size of questionMap, a prize box may be opened and finishShow
 * grants gold and gems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class QuestionPanelLogic : BaseWin
{


	/// <summary>
	/// Singleton reference assigned in Awake, so other code can reach the live panel.
	/// </summary>
	public static QuestionPanelLogic m_pIns = null;

	public UISprite advSprite;	//答错了显示的看视频再答一次的广告图片，勿删

	[SerializeField]
	private UISprite bg;
	[SerializeField]
	private GameObject gemObj;
	[SerializeField]
	private GameObject coinObj;
	/// <summary>
	/// ChangeQuestionStateShow activates entry (int)state - 1, so this array's order must follow
	/// the QuestionState values starting at 1.
	/// </summary>
	public GameObject[] QuestionThreeState;
	/// <summary>
	/// Indexed the same way by AnswerState: entry (int)state - 1, so BEFORE and START must map to
	/// positions in enum order.
	/// </summary>
	public GameObject[] AnswerTwoState;

	/// <summary>
	/// OptionsObj, FourRight, FourWrong, OptionsText and QuestionOption are all indexed by the same
	/// option slot, so their orders must match.
	/// </summary>
	public GameObject[] OptionsObj;
	public GameObject[] FourRight;
	public GameObject[] FourWrong;
	public UILabel[] OptionsText;
	public NGUIProgressBar TimerCountDownPro;
	public UILabel TimerCountDownTxt;
	public Animation QuestionAnim_1;
	public Animation QuestionAnim_2;
	public Animation QuestionAnim_3;
	public Animation QuestionAnim_4;
	public QuesOptionsLogic[] QuestionOption;
	public QuestionState CurQuestionState = QuestionState.REGULATION;

	private int thisQuestionScore = 0;
	private int thisQuestionCoin = 0;
	private int totalScore = 0;
	private int totalCoin = 0;

	/// <summary>
	/// Two frame-driven waits polled in Update: readyShowNextAnswer counts two seconds after the
	/// right answer is revealed, and readyAnserQuestion counts the intro delay before the options
	/// appear.
	/// </summary>
	private bool readyShowNextAnswer = false;
	private float currentWaitingNextAnswerTime = 0;
	private bool readyAnserQuestion = false;
	private float currentWaitingAnserTime = 0;
	private IList<UISprite> SpriteLst = null;
	private IList<NGUIButton> BtnLst = null;

	/// <summary>
	/// Seconds allowed per question; also the full value of the countdown bar.
	/// </summary>
	private static int TIMECOUNT		 		= 	20;  // 读秒时间

	#region Timer
	public UILabel RemainChance;
	private NoAnswerChanceTip _noAnswerChanceTipObj;
	/// <summary>
	/// Created on first access by registering the tip with PopPackageLogic, then reused.
	/// </summary>
	private NoAnswerChanceTip noAnswerChanceTipObj
	{
		get
		{
			if (null == _noAnswerChanceTipObj)
			{
				_noAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<NoAnswerChanceTip>("NoAnswerChanceTip");
			}

			return _noAnswerChanceTipObj;
		}
	}

	private MoreAnswerChanceTip _moreAnswerChanceTipObj;
	private MoreAnswerChanceTip moreAnswerChanceTipObj
	{
		get
		{
			if (null == _moreAnswerChanceTipObj)
			{
				_moreAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<MoreAnswerChanceTip>("MoreAnswerChanceTip");
			}

			return _moreAnswerChanceTipObj;
		}
	}

	public GameObject ItemBoxAnim;
	public GameObject RandomItemObj;
	public UISprite AddRandomItem;
	public UISprite RandomItem;
	public UILabel RandomItemName;
	public UILabel RandomItemNumber;
	public UILabel addRandomItemName;
	public UILabel addRandomItemNumber;

	public GameObject finishItemObj_Candy;
	public GameObject finishItemObj_RanItem;

	public void Invoke_StartAnswerBtn()
	{
		// Free rounds need more than 7 chances left. At 1 to 7 the player is offered a gem-paid
		// round instead, and at 0 only a notice. Example: 8 stored gives a free round and leaves
		// 7.
		int todayChance = GamePlayerPrefsData.Instance.TodayAnswerChance;
		if (todayChance <= 0)
		{ //没有回答次数
			noAnswerChanceTipObj.Show(); 
		}
		else if (todayChance <= 7)
		{ //剩余回答次数不足一轮答题
			// BuyQuesChance ends up true only when the gem balance read here is zero or below.
			BuyQuesChance = false;
			int gem = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			moreAnswerChanceTipObj.Show(gem);
			if (gem <= 0)
			{
				BuyQuesChance = true;
			}
		}
		else
		{ //剩余回答次数够一轮答题
			// The decremented chance is saved before the round starts.
			todayChance--;
			GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(todayChance);
			UpdateRemainChance();

			//开始回答
			startAnswerReset();
			ChangeQuestionStateShow(QuestionState.ANSWER);
			answerNextQuestion();

			Singleton<CollectManager>.Instance.QuestionClick(true);
		}
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	/// <summary>
	/// Clears the round counters, stops both pending waits and hides the right/wrong marks. It must
	/// run before answerNextQuestion, whose finish check reads number.
	/// </summary>
	private void startAnswerReset()
	{
		number = 0;
		rightNumber = 0;
		totalScore = 0;
		totalCoin = 0;

		readyShowNextAnswer = false;
		currentWaitingNextAnswerTime = 0;
		readyAnserQuestion = false;
		currentWaitingAnserTime = 0;

		resetRightWrong();
	}

	/// <summary>
	/// With the video option enabled, the ad is requested and StartAnswer is not called here;
	/// otherwise the round starts at once.
	/// </summary>
	public void Invoke_StartAnswerBtnAdv()
	{
		if (Singleton<ADStrategy>.Instance.isVideoRevive())
		{
			//广告
			Debug.Log(name + ":播放视频");
			PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(16);
		}
		else
		{
			StartAnswer();

		}
	}

	/// <summary>
	/// Same start sequence as the free path, but without checking or decrementing
	/// TodayAnswerChance.
	/// </summary>
	public void StartAnswer()
	{
		UpdateRemainChance();
		//开始回答
		startAnswerReset();
		ChangeQuestionStateShow(QuestionState.ANSWER);
		answerNextQuestion();

		Singleton<CollectManager>.Instance.QuestionClick(true);
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	#endregion

	#region Action

	/// <summary>
	/// Set by Invoke_StartAnswerBtn from the gem balance and cleared by the return and decline
	/// handlers.
	/// </summary>
	public bool BuyQuesChance = false;

	/// <summary>
	/// Either ends the round or prepares the next question. Finish is tested first, so this runs
	/// once more after the fifth answer. GetBoxItem must come before finishShow, because it sets
	/// gemCount, which finishShow reads.
	/// </summary>
	private void answerNextQuestion()
	{
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
		if (IsAnswerFinish())
		{
			if (rightNumber >= 3)
			{
				GetBoxItem();
			}

			number = 0;
			finishShow();
		}
		else
		{
			couldMakeChoice = true;
			TimerCountDownPro.SetValue(1f);
			TimerCountDownTxt.SetText(TIMECOUNT + "s");

			showThisQuestionAbout();

			// showThisQuestionAbout has already incremented number, so number == 1 means the first
			// question of a round. Only then are questions drawn, and updateNextQuestion reads
			// list 0 of that draw at index number - 1.
			if (number == 1)
			{
				tQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, questionMap.Count);
			}

			changeAnswerStateShow(AnswerState.BEFORE);
			currentWaitingAnserTime = 0;
			// Arms the intro delay: Update calls answerQuestion after 3 seconds for the first
			// question and after 1.5 seconds for the rest.
			readyAnserQuestion = true;
			if (number == 1)
			{
				QuestionAnim_1.Play();
			}
		}
	}
	#endregion

	/// <summary>
	/// Shows the chances above the 7 that are reserved for paid rounds, clamped at zero: 10 stored
	/// shows 3, and 5 stored shows 0.
	/// </summary>
	public void UpdateRemainChance()
	{
		int chanceVal = GamePlayerPrefsData.Instance.TodayAnswerChance;
		chanceVal -= 7;
		if (chanceVal > 0)
		{
			RemainChance.SetText(chanceVal);
		}
		else
		{
			RemainChance.SetText(0);
		}
	}

	/// <summary>
	/// Filled by RandomQuestions at the first question of a round; only its first list is read.
	/// </summary>
	private IList<IList<Question>> tQuestionLst = new List<IList<Question>>();

	public UILabel QuestionLabel;

	private bool startCountDown = false;

	/// <summary>
	/// Remaining seconds for the current question, counted down in Update.
	/// </summary>
	private float timer = QuestionPanelLogic.TIMECOUNT;
	private static float timeOut = 0;

	/// <summary>
	/// Accumulates frame time; a tick sound plays each time it reaches 0.48 seconds.
	/// </summary>
	private float soundTimer = 0.48f;

	/// <summary>
	/// Gate for MakeChoice, opened when a question is prepared and closed by the first choice or by
	/// showRightAnswer.
	/// </summary>
	private bool couldMakeChoice = false;

	/// <summary>
	/// Starts the answering phase: restores all option slots, restarts the 20-second timer and
	/// fills the slots. soundTimer is set to 1.49 so the first tick plays on the next frame instead
	/// of after 0.48 seconds.
	/// </summary>
	private void answerQuestion()
	{
		changeAnswerStateShow(AnswerState.START);

		resetOptions();
		timer = QuestionPanelLogic.TIMECOUNT;
		soundTimer = 1.49f;
		startCountDown = true;

		updateNextQuestion();

		// Turns the question label off and on 0.1 seconds later, making it redraw with the new
		// text.
		Singleton<InvokeManager>.Instance.Invoke(0.1f, refreshShow);
	}

	/// <summary>
	/// Fills the option slots from the current question in random order. It also converts
	/// rightOptionIndex from the config index to the slot that shows the correct text.
	/// </summary>
	private void updateNextQuestion()
	{
		Question question = tQuestionLst[0][number - 1];

		string text = question.QContent;
		QuestionLabel.SetText(text);
		rightOptionIndex = question.QAnswerIndex;

		IList<int> refresher = new List<int>();
		int newRightOptionIndex = rightOptionIndex;
		int optionCount = question.QOptionInfo.GetCount();
		for (int i = 0; i < optionCount; ++i)
		{
			refresher.Add(i);
		}

		// Each pass gives slot j a random remaining option index and removes that index, so every
		// option is placed once. Example: with 4 options and correct index 2, if slot 3 draws 2,
		// rightOptionIndex becomes 3.
		for (int j = refresher.Count - 1; j >= 0; --j)
		{
			int key = refresher[UnityEngine.Random.Range(0, refresher.Count)];
			QuestionOption[j].SetOption(question.QOptionInfo[key], newRightOptionIndex == key);
			if (newRightOptionIndex == key)
			{
				rightOptionIndex = j;
			}

			refresher.Remove(key);
		}

		// Slots beyond the question's option count are hidden; resetOptions enables them again for
		// the next question.
		for (int j = optionCount; j < OptionsObj.Length; ++j)
			OptionsObj[j].SetActive(false);
	}

	private void refreshShow()
	{
		QuestionLabel.gameObject.SetActive(false);
		QuestionLabel.gameObject.SetActive(true);
	}

	#region Option
	/// <summary>
	/// Walks FourRight's length and indexes FourWrong with it, so FourWrong must be at least as
	/// long.
	/// </summary>
	private void resetRightWrong()
	{
		for (int i = 0; i < FourRight.Length; i++)
		{
			FourRight[i].SetActive(false);
			FourWrong[i].SetActive(false);
		}
	}

	#endregion

	#region MonoBehaviour
	// Use this for initialization
	private void Start()
	{
		init();
	}

	/// <summary>
	/// Picks the retry-ad icon and caches each option's sprite and button once. setSprite indexes
	/// these lists, so Start must have run before any option is redrawn.
	/// </summary>
	private void init()
	{
		if (Singleton<ADStrategy>.Instance.isVideoRevive())
		{
			advSprite.spriteName = "Icon_TV";
		}
		else
		{
			advSprite.spriteName = "Icon_Ice";
		}

		


		if(SpriteLst == null || SpriteLst.Count == 0)
		{
			SpriteLst = new List<UISprite>();
			BtnLst = new List<NGUIButton>();
			for (int i = 0; i < OptionsObj.Length; i++)
			{
				SpriteLst.Add(OptionsObj[i].GetComponent<UISprite>());
				BtnLst.Add(OptionsObj[i].GetComponent<NGUIButton>());
			}
		}
	
	}

	/// <summary>
	/// Sets both the sprite and the button's normal sprite, so the button keeps this look when it
	/// returns to its normal state.
	/// </summary>
	private void setSprite(ATLAS_TYPE _atType, int _index, string _spriteName)
	{
		ExMethod.SetAtlas(SpriteLst[_index], _atType);
		SpriteLst[_index].spriteName = _spriteName;
		BtnLst[_index].normalSprite =_spriteName;
	}

	/// <summary>
	/// Hides every state panel, records _state, then shows that state's panel.
	/// </summary>
	public void ChangeQuestionStateShow(QuestionState _state)
	{
		for (int i = 0; i < QuestionThreeState.Length; i++)
		{
			QuestionThreeState[i].SetActive(false);
		}
		CurQuestionState = _state;
		QuestionThreeState[(int)_state - 1].SetActive(true);
	}

	private void hideAllStateShow()
	{
		for (int i = 0; i < QuestionThreeState.Length; i++)
		{
			QuestionThreeState[i].SetActive(false);
		}
	}

	private void changeAnswerStateShow(AnswerState _state)
	{
		for (int i = 0; i < AnswerTwoState.Length; i++)
		{
			AnswerTwoState[i].SetActive(false);
		}
		AnswerTwoState[(int)_state - 1].SetActive(true);
	}

	/// <summary>
	/// Polls three independent phases each frame: the per-question countdown, the two-second wait
	/// after the reveal, and the intro delay before the options appear.
	/// </summary>
	private void Update()
	{
		if (startCountDown)
		{
			timer -= Time.deltaTime;
			soundTimer += Time.deltaTime;
			TimerCountDownPro.SetValue(timer / QuestionPanelLogic.TIMECOUNT);
			// The label rounds up: 19.3 seconds left shows "20s", and 0.4 seconds shows "1s".
			TimerCountDownTxt.SetText((int)timer + 1 + "s");

			if (soundTimer >= 0.48f)
			{
				SoundController.m_pIns.PlaySoundByName("Time", false);
				soundTimer = 0;
			}

			// Running out of time counts as a wrong answer: the right option is revealed and the
			// error achievement is updated, but no score or coin is added.
			if (timer <= QuestionPanelLogic.timeOut)
			{ //答错
				showRightAnswer();
				
				Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Anser_Error);
				
				startCountDown = false;

				TimerCountDownPro.SetValue(1f);
				TimerCountDownTxt.SetText(QuestionPanelLogic.TIMECOUNT + "s");
			}
		}

		if (readyShowNextAnswer)
		{
			currentWaitingNextAnswerTime += Time.deltaTime;
			if (currentWaitingNextAnswerTime >= 2f)
			{
				currentWaitingNextAnswerTime = 0;
				readyShowNextAnswer = false;
				answerNextQuestion();
			}
		}

		if (readyAnserQuestion)
		{
			currentWaitingAnserTime += Time.deltaTime;
			// For later questions the call fires only while the wait is at least 1.5 and under 3
			// seconds; the first question waits the full 3 seconds.
			if (number != 1)
			{
				if (currentWaitingAnserTime >= 1.5f && currentWaitingAnserTime < 3f)
				{
					answerQuestion();
					currentWaitingAnserTime = 0;
					readyAnserQuestion = false;
				}
			}
			else
			{
				if (currentWaitingAnserTime >= 3f)
				{
					answerQuestion();
					currentWaitingAnserTime = 0;
					readyAnserQuestion = false;
				}
			}
		}
	}

	#endregion

	#region Logic

	
	/// <summary>
	/// Entry point for option clicks. The gate makes only the first click per question count, and
	/// it ignores clicks during the intro and the reveal.
	/// </summary>
	public void MakeChoice(FourOptions _option, bool _isRight)
	{
		if (!couldMakeChoice)
		{
			return;
		}

		//根据答题答对与否，改变几个选项的图片显示
		playRightOrWrong(_isRight, _option);

		couldMakeChoice = false;
	}

	/// <summary>
	/// After updateNextQuestion this holds the slot index of the correct option, not its config
	/// index.
	/// </summary>
	private int rightOptionIndex = -1;

	/// <summary>
	/// Stops the timer, scores a right answer from the questionMap entry for the current number,
	/// and marks the chosen slot. Either way, the right answer is revealed one second later. The
	/// FourOptions value minus one is used as the slot index.
	/// </summary>
	private void playRightOrWrong(bool _isRight, FourOptions _option)
	{
		startCountDown = false;

		if (_isRight)
		{
            rightNumber += 1;
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Anser_Correct);
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Once_Correct, 1, rightNumber, true);
			// Example: a correct third question adds 300 score and 50 coins.
			QuestionInfo question = ExMethod.GetValueByKey<int, QuestionInfo>(questionMap, number, default(QuestionInfo));
			totalScore += question.Score;
			totalCoin += question.Coin;
			
			setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, (int)_option - 1, "DT_Right");
			FourRight[(int)_option - 1].SetActive(true);
			OptionsText[(int)_option - 1].color = new Color(0.2f, 0.557f, 0.3f);
			SoundController.m_pIns.PlaySoundByName("Crecct", false);
            Singleton<FunnyRankData>.Instance.AnswerQuestion();
		}
		else 
		{
			setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, (int)_option - 1, "DT_Wrong");
			FourWrong[(int)_option - 1].SetActive(true);
			OptionsText[(int)_option - 1].color = new Color(0.713f, 0.25f, 0.188f);
			QuestionAnim_3.Play();

			Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Anser_Error);

			SoundController.m_pIns.PlaySoundByName("Wrong", false);
		}

		Singleton<InvokeManager>.Instance.Invoke(1f, showRightAnswer);
		Singleton<CollectManager>.Instance.QuestionDone(_isRight);
	}

	private void resetOptions()
	{
		for (int i = 0; i < OptionsObj.Length; i++)
		{
			setSprite(ATLAS_TYPE.AT_COMMON_ATLAS, i, "Store_Bg01");
			OptionsObj[i].SetActive(true);
			OptionsObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
			OptionsText[i].color = new Color(0.6f, 0.25f, 0.082f);
		}
		QuestionAnim_2.Play();
	}

	/// <summary>
	/// Hides every slot except the correct one, then arms the two-second wait that leads back to
	/// answerNextQuestion. It is reached both from a choice and from a timeout.
	/// </summary>
	private void showRightAnswer() 
	{
		couldMakeChoice = false;
		resetRightWrong();
		for (int i = 0; i < OptionsObj.Length; i++) 
		{
			if (rightOptionIndex != i)
			{
				OptionsObj[i].SetActive(false);
			}
			else
			{
				setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, i, "DT_Right");
				OptionsText[i].color = new Color(0.2f, 0.557f, 0.3f);
			}
		}

		currentWaitingNextAnswerTime = 0;
		readyShowNextAnswer = true;
	}

	public GameObject CandyObj;
	public GameObject ItemBoxObj;
	public UILabel QuestionNumber;

	/// <summary>
	/// Advances number and shows that question's rewards. A missing key would yield a default
	/// QuestionInfo with zero values.
	/// </summary>
	private void showThisQuestionAbout()
	{
		number++;
		QuestionInfo question = ExMethod.GetValueByKey<int, QuestionInfo>(questionMap, number, default(QuestionInfo));
		thisQuestionScore = question.Score;
		GetScore.SetText(thisQuestionScore);
		GetScore_2.SetText(thisQuestionScore);
		thisQuestionCoin = question.Coin;
		GetCoin.SetText("x" + thisQuestionCoin);
		GetCoin_2.SetText(thisQuestionCoin);
		QuestionNumber.SetText(question.Title);

		CandyObj.SetActive(false);
		ItemBoxObj.SetActive(false);
		// These hints appear one below the end thresholds: 3 right answers open the box, and all 5
		// right grant a gem.
		if (rightNumber == 2)
		{ //中奖箱
			ItemBoxObj.SetActive(true);
		}
		else if (rightNumber == 4)
		{ //好多糖
			CandyObj.SetActive(true);
		}
	}

	public bool buttomMaskClick = false;

	//开奖箱，根据角色解锁情况选择箱子类型
	public void GetBoxItem()
	{
		// Hides the item, clears gemCount and blocks close taps until PlayGetAnim has finished.
		RandomItemObj.SetActive(false);
		gemCount = 0;
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = true;
		buttomMaskClick = false;

		// The box type follows two heroes' unlock state: both unlocked uses BTypeArr[0], only the
		// first [1], only the second [2], and neither [3].
		BoxType boxType;
		bool role1Unlocked = GameRunningData.m_pIns.LoadedHeroInfoMap[RoleChipType1].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;
		bool role2Unlocked = GameRunningData.m_pIns.LoadedHeroInfoMap[RoleChipType2].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;
		if (role1Unlocked && role2Unlocked)
		{
			boxType = BTypeArr[0];
		}
		else if (role1Unlocked)
		{
			boxType = BTypeArr[1];
		}
		else if (role2Unlocked)
		{
			boxType = BTypeArr[2];
		}
		else
		{
			boxType = BTypeArr[3];
		}
		KeyValuePair<ChipType, int> boxItem = BoxManager.m_pIns.Rnd(boxType);

		ItemBoxAnim.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("OpenBox", false);
		StartCoroutine("PlayGetAnim");
		// gemCount becomes nonzero only for a gem prize; finishShow uses it to add the box gems
		// into the all-correct gem label.
		if (boxItem.Key == ChipType.Gem)
		{
			gemCount = boxItem.Value;
		}

		// The indexer needs every chip type a box can yield to be a key of ChipTypeMapForQues, or
		// it throws.
		AddRandomItem.spriteName = ChipTypeMapForQues[boxItem.Key];
		AddRandomItem.MakePixelPerfect();
		RandomItem.spriteName = ChipTypeMapForQues[boxItem.Key];

		string itemName = BoxManager.m_pIns.ConfigInfo.ConfigInfoMap[boxType].BoxInfoMap[boxItem.Key].Name;
		RandomItemName.SetText(itemName + "x" + boxItem.Value);
		addRandomItemName.SetText(itemName);
		Transform nameTrans = addRandomItemName.gameObject.transform;
		// Places the name label by text length at 10 units per character, so a 4-character name
		// sits at x = 40.
		nameTrans.localPosition = new Vector3(addRandomItemName.text.Length * 10, nameTrans.localPosition.y, 0f);
		addRandomItemNumber.text = "x" + boxItem.Value;

		// The prize is granted here, before the reveal animation ends, and kept in randomBoxItem
		// for the doubling pass.
		GameRunningData.m_pIns.AcceptReward(boxItem);
		hideAllStateShow();
		randomBoxItem = boxItem;
	}

	/// <summary>
	/// Reveal timing: the item appears after 3.2 seconds, and close taps are accepted 1.2 seconds
	/// after that.
	/// </summary>
	private IEnumerator PlayGetAnim()
	{
		yield return new WaitForSeconds(3.2f);
		RandomItem.MakePixelPerfect();
		RandomItemObj.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		buttomMaskClick = true;


		SoundController.m_pIns.StopSound("OpenBox");
	}

	/// <summary>
	/// Ignores taps until PlayGetAnim has set buttomMaskClick, then closes the box and shows the
	/// finish panel.
	/// </summary>
	public void Invoke_CloseOpenBox()
	{
		if (!buttomMaskClick)
		{
			return;
		}
		RandomItemObj.SetActive(false);
		ItemBoxAnim.SetActive(false);
		SoundController.m_pIns.StopSound("OpenBox");
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
		ChangeQuestionStateShow(QuestionState.FINISH);
	}

	/// <summary>
	/// Correct answers in the current round, incremented in playRightOrWrong and cleared by
	/// startAnswerReset.
	/// </summary>
	private int rightNumber = 0;

	/// <summary>
	/// Builds the result screen from rightNumber and gemCount and pays the round's coins. For 0 to
	/// 2 right answers it switches to FINISH itself; for 3 or more, the switch waits until the box
	/// is closed.
	/// </summary>
	private void finishShow()
	{
		finishItemObj_RanItem.SetActive(true);
		finishItemObj_Candy.SetActive(true);
		if (rightNumber > 0)
		{
			// Only the marker at rightNumber - 1 is shown, so RightNumberObj entry i stands for i
			// + 1 correct answers.
			for (int i = 0; i < RightNumberObj.Length; i++)
			{
				if (i == (rightNumber - 1))
				{
					RightNumberObj[i].SetActive(true);
				}
				else
				{
					RightNumberObj[i].SetActive(false);
				}
			}

			FinishIntroduce.SetText("恭喜您答对" + rightNumber + "题");
		}
		else
		{ // 五题都错
			FinishTitle.SetActive(false);
			FinishIntroduce.SetText("很遗憾，再接再厉！");
		}

		// All correct adds one gem. If the box also gave gems, the label shows their sum (a 3-gem
		// box shows "x4"), and the separate box item display is hidden.
		if (rightNumber == questionMap.Count)
		{ //答对全部题目
			if (gemCount != 0)
			{
				GetAwardTxt[0].SetText("x" + (gemCount + 1).ToString());
				GameRunningData.m_pIns.UpdateGem(1);
				finishItemObj_RanItem.SetActive(false);
				finishItemObj_Candy.transform.localPosition = new Vector3(0, -371, 0);
			}
			else
			{
				GetAwardTxt[0].SetText("x1");
				GameRunningData.m_pIns.UpdateGem(1);
			}
		}
		else if (rightNumber >= 3 && rightNumber <= 4)
		{
			GetAwardTxt[0].SetText("x0");
			finishItemObj_Candy.SetActive(false);
			finishItemObj_RanItem.transform.localPosition = new Vector3(-28, -207.1533f, 0);
		}
		else {
			GetAwardTxt[0].SetText("x0");
			finishItemObj_RanItem.SetActive(false);
			finishItemObj_Candy.transform.localPosition = new Vector3(0, -371, 0);
			ChangeQuestionStateShow(QuestionState.FINISH);
		}

		// Both rewards stay visible only for an all-correct round whose box gave a non-gem item,
		// so they are placed side by side.
		if (finishItemObj_RanItem.activeSelf && finishItemObj_Candy.activeSelf)
		{
			finishItemObj_RanItem.transform.localPosition = new Vector2(76, -207.1533f);
			finishItemObj_Candy.transform.localPosition = new Vector2(-106, -371);
		}

		TotalCoinTxt.SetText(totalCoin);
		// Coins summed from correct answers in playRightOrWrong are granted here.
		GameRunningData.m_pIns.UpdateGold(totalCoin);
		if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			if (Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel)
			{
			}
		}
	}

	/// <summary>
	/// Doubling pass: grants the box item and the all-correct gem a second time and adds totalCoin
	/// again, with labels showing twice the amounts. With a 3-gem box, the gem label shows "x8".
	/// </summary>
	private void invoke_AnswerFinishAd()
	{
		if (rightNumber >= 3)
		{
			GameRunningData.m_pIns.AcceptReward(randomBoxItem);
			addRandomItemNumber.text = "x" + randomBoxItem.Value * 2;
		}

		if (rightNumber == questionMap.Count)
		{ //答对全部题目
			GameRunningData.m_pIns.UpdateGem(1);
			if (gemCount != 0)
			{
				GetAwardTxt[0].SetText("x" + (gemCount * 2 + 2).ToString());
			}
			else
			{
				GetAwardTxt[0].SetText("x2");
			}
		}

		TotalCoinTxt.SetText(totalCoin * 2);
		GameRunningData.m_pIns.UpdateGold(totalCoin);
	}

	#endregion

	#region Invoke

	//UI--返回
	public void Invoke_ContinueAnswer()
	{
		ChangeQuestionStateShow(QuestionState.REGULATION);
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	public GameObject ExitObj;
	public TweenScale ExitTween;
	/// <summary>
	/// During a running round a confirm dialog is shown; in other states the panel exits at once.
	/// </summary>
	public void Invoke_Return()
	{
		if (CurQuestionState == QuestionState.ANSWER)
		{
			ExitObj.SetActive(true);
			ExitTween.PlayForward();
		}
		else
		{
			Invoke_ReturnYes();
		}
		SoundController.m_pIns.PlaySoundByName("Button", false);
		BuyQuesChance = false;
	}

	/// <summary>
	/// Clearing the three flags stops Update from advancing the abandoned round. The return target
	/// depends on which panel came before.
	/// </summary>
	public void Invoke_ReturnYes()
	{
		startCountDown = false;
		readyShowNextAnswer = false;
		readyAnserQuestion = false;
		ExitObj.SetActive(false);
		SoundController.m_pIns.StopSound("Time");
		if (UILogic.m_pIns.LastPanelName == PANEL_NAME.FUNNYRANKLST_PANEL)
		{
			UILogic.m_pIns.ExitLastPanelName();
			curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, true);
		}
		else
		{
			UILogic.m_pIns.BringLastPanelIn();
		}
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	IFunnyRank _curFunnuyRankLogic;
	private IFunnyRank curFunnuyRankLogic
	{
		get
		{
			if (_curFunnuyRankLogic == null)
			{
				_curFunnuyRankLogic = new EnterFunnyRankLogic();
			}
			return _curFunnuyRankLogic;
		}
	}

	/// <summary>
	/// Same shutdown as Invoke_ReturnYes, but without any navigation.
	/// </summary>
	public void Invoke_ReturnYesForUILogic()
	{
		startCountDown = false;
		readyShowNextAnswer = false;
		readyAnserQuestion = false;
		ExitObj.SetActive(false);
		SoundController.m_pIns.StopSound("Time");
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	public void Invoke_ReturnNo()
	{
		ExitObj.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	public UILabel TotalCoinsTxt;
	public UILabel TotalGemsTxt;

	public void Invoke_MoreAnswerChancNo()
	{
		SoundController.m_pIns.PlaySoundByName("Button", false);
		BuyQuesChance = false;
	}

	/// <summary>
	/// After a successful gem payment, a chance is also spent and a round starts; the
	/// remaining-chance label is not refreshed here.
	/// </summary>
	public void Invoke_MoreAnswerChanceYes()
	{
		if (couldBuyAnswer())
		{
			int todayChance = GamePlayerPrefsData.Instance.TodayAnswerChance;
			todayChance--;
			GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(todayChance);
			//开始回答
			startAnswerReset();
			ChangeQuestionStateShow(QuestionState.ANSWER);
			answerNextQuestion();

			Singleton<CollectManager>.Instance.QuestionClick(false);
		}
		else
		{ //钻石不够
			// Not enough gems opens a purchase instead.
			PayManager.m_pIns.callPluginPurchase(PayType.Item6, null, null);
		}
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	private int tNeedCurrency;
	/// <summary>
	/// Checks for one gem and deducts it. Returns false without charging when the balance is short.
	/// </summary>
	private bool couldBuyAnswer()
	{
		CurrencyTypeValuePair[] tCurrencyTypeValuePairArr = {
															new CurrencyTypeValuePair (
															CURRENCY_TYPE.GEM, 1)
														 };

		if (!ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyTypeValuePairArr))
		{
			MyDebug.LogError("Currency Not Enough To Buy Answer");
			return false;
		}
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyTypeValuePairArr);
		for (int i = 0; i < tCurrencyTypeValuePairArr.Length; ++i)
		{
			// The loop ends with tNeedCurrency holding the last pair's value, here 1.
			tNeedCurrency = (int)tCurrencyTypeValuePairArr[i].CurrencyValue;
		}
		SoundController.m_pIns.PlaySoundByName("GetProp", false);
		return true;
	}

	public void Invoke_HaveNoChanceOK()
	{
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	/// <summary>
	/// Shows the current gold and gems and subscribes the labels to later changes; each call adds
	/// another pair of handlers.
	/// </summary>
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) =>
		{
			TotalCoinsTxt.SetText(_currencyValue);
		};
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
		{
			TotalGemsTxt.SetText(_currencyValue);
		};
	}

	public void Invoke_AddCoin()
	{
		addCurrency(OptionItem.Gold);
	}

	public void Invoke_AddCandy()
	{
		addCurrency(OptionItem.Candy);
	}

	#endregion

	#region Private Methods

	//公共方法
	protected void addCurrency(OptionItem _item)
	{
		//是否退出智力问答
		if (!IsAnswerFinish())
		{
			//还在回答问题中，提示
			PopPackageLogic.m_pIns.OpenCommonBox(() =>
			{
				// The confirm action opens the shop for the item and closes the box; the cancel
				// action only closes it. The box appears whenever IsAnswerFinish is false.
				jump2Powerups(_item);
				PopPackageLogic.m_pIns.CloseCommonPupupBox();
			}, () =>
			{
				PopPackageLogic.m_pIns.CloseCommonPupupBox();
			}, "[984015]是否退出智力问答？\n直接退出将无法获得任何奖励![-]", "退出答题", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
		}
		else
		{
			jump2Powerups(_item);
		}
	}

	protected void jump2Powerups(OptionItem _item)
	{
		// Opens the powerups panel, pushes the character panel, then shows the requested item.
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(_item);
	}

	/// <summary>
	/// Hides the box animation whenever the panel is disabled.
	/// </summary>
	private void OnDisable()
	{
		ItemBoxAnim.SetActive(false);
	}
	#endregion

	#region Property

	public UILabel GetScore;
	public UILabel GetCoin;
	public UILabel GetScore_2;
	public UILabel GetCoin_2;

	#endregion

	public UILabel[] GetAwardTxt;

	public UILabel ScoreAddTxt;
	public UILabel CoinAddTxt;
	public UILabel TotalScoreTxt;
	public UILabel TotalCoinTxt;

	public UILabel FinishIntroduce;
	public GameObject[] RightNumberObj;
	public GameObject FinishTitle;

	/// <summary>
	/// Box prize from GetBoxItem, granted again by invoke_AnswerFinishAd.
	/// </summary>
	private KeyValuePair<ChipType, int> randomBoxItem;

	//是否回答完毕
	public bool IsAnswerFinish()
	{
		// Round length is the number of entries in questionMap, which is 5.
		return number >= questionMap.Count;
	}

	/// <summary>
	/// One-based number of the current question; showThisQuestionAbout increments it before use.
	/// </summary>
	private int number = 0;

	/// <summary>
	/// Per-question reward and title, looked up by question number.
	/// </summary>
	private struct QuestionInfo {
		public int QID;
		public int Score;
		public int Coin;
		public string Title;

		public QuestionInfo(int _id, int _score, int _coin, string _title)
		{
			this.QID = _id;
			this.Score = _score;
			this.Coin = _coin;
			this.Title = _title;
		}
	}

	/// <summary>
	/// Keys 1 to 5 are question numbers; the entry count also sets the all-correct threshold in
	/// finishShow.
	/// </summary>
	private static readonly IDictionary<int, QuestionInfo> questionMap = new Dictionary<int, QuestionInfo>()
	{
		{ 1, new QuestionInfo(1, 100, 10, "第一题") },
		{ 2, new QuestionInfo(2, 200, 30, "第二题") },
		{ 3, new QuestionInfo(3, 300, 50, "第三题") },
		{ 4, new QuestionInfo(4, 400, 100, "第四题") },
		{ 5, new QuestionInfo(5, 1000, 200, "最后一题") }
	};


	/// <summary>
	/// Index order matters: GetBoxItem picks an entry by which of the two heroes are unlocked.
	/// </summary>
	public static readonly BoxType[] BTypeArr = {
		BoxType.G,//小猫盒
		BoxType.H,//小猪盒
		BoxType.I,//大猫盒
		BoxType.J//大猪盒
	};

	/// <summary>
	/// The two heroes whose unlock state chooses the box type.
	/// </summary>
	public static readonly int RoleChipType1 = HeroType.ZhuangZhuang;
	public static readonly int RoleChipType2 = HeroType.XiaoMei;

	public static readonly int AllCorrectGemCount = 10; //全部答对额外奖励

    /// <summary>
    /// Sprite names for each box reward type, used for both item icons in GetBoxItem.
    /// </summary>
    public IDictionary<ChipType, string> ChipTypeMapForQues = new Dictionary<ChipType, string>()
        {
            { ChipType.Gem, "new_Icon_Candy" },
            { ChipType.Coin, "ICON_Gold" },
            { ChipType.SugarChip,"new_Fragment_Mianhuatang" },
            { ChipType.MeiXianChip,"new_Fragment_Meixian" },

            { ChipType.IPShield, "new_ICON_Protection cover"},
            { ChipType.IPHealHP, "new_ICON_Bottle" },
            { ChipType.IPDash, "new_ICON_Jet rocket" }
        };

	public Transform textItem;
	public Transform textAddItem;
	/// <summary>
	/// Gems won from the box this round; zero when the prize was not a gem.
	/// </summary>
	protected int gemCount = 0;

	private void Awake()
	{
		// Set in Awake, so the instance exists before Start and before any other object's Start.
		m_pIns = this;
	}
}
