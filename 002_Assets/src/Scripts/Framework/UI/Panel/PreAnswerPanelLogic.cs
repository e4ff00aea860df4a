/*
 * Runs a one-question quiz popup that serves both as a treasure-box challenge and as a revive
 * challenge. OnEnter and ReviveOnEnter set the title and reset every option slot. StartAnswerQus
 * then draws a random question, shuffles its options into the PreWarQuesOptionsLogic slots and
 * records which slot holds the answer. A slot click reaches MakeChoice, which marks the pick,
 * reveals only the correct slot after one second, and calls OnExit after three seconds. OnExit
 * either resumes or refuses the revive, or rolls a magic box on a right answer.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;
using UnityEngine;
using LitJson;

using GameLogicNew;

using NewSlotGameAnalytics;

using Random = UnityEngine.Random;
/// <summary>
/// 抽宝箱问答弹板
/// </summary>
public class PreWarAnswerPanelLogic : BaseWin
{
    
	private static PreWarAnswerPanelLogic _pInstance = null;

	/// <summary>
	/// When no instance exists, the getter loads the panel. The loaded panel's Awake is what
	/// assigns _pInstance, so LoadPanel must run Awake before returning, or the layer assignment
	/// hits null.
	/// </summary>
	public static PreWarAnswerPanelLogic m_pInstance
	{
		get
		{
            if (_pInstance == null)
			{
                UILogic.m_pIns.LoadPanel( "PreAnswerPanel" );
                _pInstance.gameObject.layer = 13;
			}
			return _pInstance;
		}
		private set
		{
			_pInstance = value;
		}
	}

	public GameObject PreWarAnsPanel;
	/// <summary>
	/// Remaining free treasure-quiz chances, read from player prefs and decremented once per
	/// OnEnter.
	/// </summary>
	private int m_nFreePreWarAnswerchance;

	public Animation QuestionAnim_2;	//题型分2个选项时的动画
	public Animation QuestionAnim_3;	//题型分3个选项时的动画
	public GameObject[] FourRight;
	public GameObject[] FourWrong;
	public UILabel[] OptionsText;

    //标题背景
	public GameObject PreWarAnsPanelTitle_Treasure;
    public GameObject PreWarAnsPanelTitle_Resurrection;

    private bool m_BIsCanChoice;
	
    //题目
	public UILabel QuestionLabel;
	public PreWarQuesOptionsLogic[] PreWarQuesOptions;

    private GameObject[] optionsObj;

    //选项背景
    private IList<UISprite> SpriteLst;

    private IList<NGUIButton> BtnLst;

    /// <summary>
    /// Outcome of the last choice, stored so OnExit can read it after its three-second delay.
    /// </summary>
    private bool m_bAnswerRight;
    private IList<IList<Question>> tQuestionLst = new List<IList<Question>>();
    /// <summary>
    /// StartAnswerQus first loads the question's own answer index here, then overwrites it with the
    /// slot index that ended up showing that answer. showRightAnswer compares against slot indexes.
    /// </summary>
    private int rightOptionIndex = -1;


    private void Awake()
    {
        // Registers the singleton and builds the slot lists before hiding the panel, so they exist
        // before the first OnEnter.
        m_pInstance = this;
        this.Init();

        PreWarAnsPanel.SetActive(false);
    }	
	
	public void OnEnter( CurrencyTypeValuePair[] _cnArr )
	{
        // 打开问答面板
		m_nFreePreWarAnswerchance = GamePlayerPrefsData.Instance.PreWarAnswerChance;  //get free chance ,it is cur use chance
		// Spends one chance, persists the new count and updates MagicBoxView's remaining-chance
		// display.
		m_nFreePreWarAnswerchance--;                                                  // use chance
		GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue( m_nFreePreWarAnswerchance ); //use one time
		MagicBoxView.m_pIns.RefeshRemainChance( m_nFreePreWarAnswerchance );
		PreWarAnsPanel.SetActive( true );  //show the panel to player
        PreWarAnsPanelTitle_Treasure.SetActive(true);
        PreWarAnsPanelTitle_Resurrection.SetActive(false);

		// Both resets must precede StartAnswerQus. resetOptions reactivates every slot, and
		// StartAnswerQus then hides the slots the question does not use; reversing the order would
		// leave those slots visible.
		resetOptions();
		resetRightWrong();
		
		StartAnswerQus();

		Singleton<InvokeManager>.Instance.Invoke(0.1f, refreshShow);

		SoundController.m_pIns.PlaySoundByName( "LevelUp", false );
	}

    public void ReviveOnEnter()
    {
        // Zeroes the stored revive-answer chance, so this entry consumes it.
        GamePlayerPrefsData.Instance.SetReviveAnswerChanceValue( 0 );
        PreWarAnsPanel.SetActive(true);
        PreWarAnsPanelTitle_Treasure.SetActive(false);
        PreWarAnsPanelTitle_Resurrection.SetActive(true);

        GameRunningData.m_pIns.m_BIsAnswerRound = true;

        resetOptions();
        resetRightWrong();

        StartAnswerQus();

        // 刷新显示
        Singleton<InvokeManager>.Instance.Invoke(0.1f, refreshShow);

        SoundController.m_pIns.PlaySoundByName( "LevelUp", false );
    }
	
	/// <summary>
	// 3 点flag init
	/// </summary>
	private void Init()
	{
		// The guards let Init run again without rebuilding lists that already exist.
		if(optionsObj == null || optionsObj.Length == 0)
		{
            optionsObj = new GameObject[PreWarQuesOptions.Length];
            optionsObj = PreWarQuesOptions.Select(o => o.gameObject).ToArray();
		}

		if(SpriteLst == null || SpriteLst.Count == 0)
		{
            SpriteLst = new List<UISprite>();
            BtnLst = new List<NGUIButton>();

			// SpriteLst and BtnLst stay index-aligned with optionsObj, so setSprite(i) always
			// touches slot i's sprite and button.
			for (int i = 0; i < optionsObj.Length; i++)
			{
                SpriteLst.Add(optionsObj[i].GetComponent<UISprite>());
                BtnLst.Add(optionsObj[i].GetComponent<NGUIButton>());
			}
		}
	}

    /// <summary>
    /// 提问
    /// </summary>
	private void StartAnswerQus()
	{
		m_BIsCanChoice = true;
        
        // Only the first question of the first group returned is used.
        tQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, 5);
        var item = tQuestionLst[0][0];
        var strQ = item.QContent;

        ExMethod.SetText(QuestionLabel, strQ);
        rightOptionIndex = item.QAnswerIndex;

        #region 根据题目的选项数量自动布局，现在问答的布局是根据题目的最大选项数量生成的

        // 获取选项数量
        var count = item.QOptionInfo.GetCount();

        // init arr.
        IList<int> positions = new List<int>();
        
        // Keeps the question's original answer index, because rightOptionIndex is overwritten
        // inside the loop.
        var rightInx = rightOptionIndex;
        for (int index = 0; index < count; index++)
            positions.Add(index);

        // HACK: 为什么要反向？？？？
        for (int index = positions.Count - 1; index >= 0; index--)
        {
            // This picks a random remaining option for each slot, so each option is used once. For
            // example, with 3 options and answer 1: slot 2 might draw option 1, which sets
            // rightOptionIndex to 2 and leaves [0,2]; slot 1 might draw 2, leaving [0]; slot 0
            // gets 0.
            var pos = positions[(int)Random.Range(0, positions.Count)];
            PreWarQuesOptions[index].SetOption(this, item.QOptionInfo[pos], rightInx == pos);

            if (rightInx == pos)
                rightOptionIndex = index;

            positions.Remove(pos);
        }

        // Hides slots beyond the option count. The question must not have more options than there
        // are slots.
        for (int index = count; index < optionsObj.Length; index++)
            optionsObj[index].SetActive(false);

        #endregion
	}

	private void refreshShow()
	{
		QuestionLabel.gameObject.SetActive( false );
		QuestionLabel.gameObject.SetActive( true );
	}
	
	private void resetOptions()
	{
		for (int i = 0; i < optionsObj.Length; i++)
		{
            // Restores the neutral background, scale and text colour that a previous answer may
            // have changed.
            setSprite(ATLAS_TYPE.AT_COMMON_ATLAS, i, "Store_Bg01");
			optionsObj[i].SetActive( true );
			optionsObj[i].transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f );
			OptionsText[i].color = new Color( 0.6f , 0.25f , 0.082f );
		}
		QuestionAnim_2.Play();	//题型分2个选项时的动画
	}

    private void setSprite(ATLAS_TYPE _atType, int _index, string _spriteName)
    {
        // Sets the button's normal sprite as well as the sprite, so the button shows the new image
        // rather than its previous one.
        ExMethod.SetAtlas(SpriteLst[_index], _atType);
        SpriteLst[_index].spriteName = _spriteName;
        BtnLst[_index].normalSprite = _spriteName;
    }

	public void MakeChoice( FourOptions _option , bool _isRight )
	{
		// Ignores every click after the first one, until StartAnswerQus reopens choosing.
		if(!m_BIsCanChoice)
			return;

		playRightOrWrong( _isRight , _option );

		m_bAnswerRight = _isRight;
        // The three-second exit delay outlasts the one-second answer reveal, so the player sees
        // the correct slot before the panel closes.
        Singleton<InvokeManager>.Instance.Invoke(3f, OnExit);
		m_BIsCanChoice = false;
	}

	private void playRightOrWrong( bool _isRight , FourOptions _option )
	{
		if(_isRight)
		{
            // The option enum is converted with (int)_option - 1, so an option whose value is 1
            // addresses slot 0 in every array here.
            setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, (int)_option - 1, "DT_Right");
			
			FourRight[(int)_option-1].SetActive( true );
			OptionsText[(int)_option-1].color = new Color( 0.2f , 0.557f , 0.3f );
			
			SoundController.m_pIns.PlaySoundByName( "Crecct", false );

			Singleton<FunnyRankData>.Instance.AnswerQuestion();
		}
		else
		{
            setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, (int)_option - 1, "DT_Wrong");
			FourWrong[(int)_option-1].SetActive( true );
			OptionsText[(int)_option-1].color = new Color( 0.713f , 0.25f , 0.188f );

			QuestionAnim_3.Play();	//题型分3个选项时的动画
			SoundController.m_pIns.PlaySoundByName( "Wrong", false );
		}
        // The reveal runs for right and wrong picks alike.
        Singleton<InvokeManager>.Instance.Invoke(1.0f, showRightAnswer);  //Show Right Answer
	}

	private void showRightAnswer()
	{
		// Clears the right and wrong markers, then hides every slot except the one holding the
		// answer and colours that one green.
		resetRightWrong();
		for (int i = 0; i < optionsObj.Length; i++)
		{
			if(rightOptionIndex != i)
			{
				optionsObj[i].SetActive( false );
			}
			else
			{
                setSprite(ATLAS_TYPE.AT_CHARACTERPANEL_ATLAS, i, "DT_Right");
				OptionsText[i].color = new Color( 0.2f , 0.557f , 0.3f );
			}
		}
	}

	private void resetRightWrong()
	{
		for (int i = 0; i < FourRight.Length; i++)
		{
			FourRight[i].SetActive( false );
			FourWrong[i].SetActive( false );
		}
	}

	/// <summary>
	/// 问题面板退出控制
	/// </summary>
	public void OnExit()
	{
		// In a revive flow, a right answer resumes the run and a wrong one falls back to the
		// revive tip. Outside a revive flow, only a right answer rolls a magic box.
		PreWarAnsPanel.SetActive( false );

		//如果复活，回调问题的退出
        if (GameUIController.m_pIns.haveShowResurrect)
        {
            if (m_bAnswerRight)
            {
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            }
            else
            {
                MainPanelLogic.m_pIns.ShowResurrectTipReal();
            }
        }
        else if (m_bAnswerRight)
        {
			MagicBoxManager.m_pIns.RandomMB();
		}
    }
 
	/// <summary>
	/// 放弃问题
	/// </summary>

	public void AnswerQuit()
	{
		// Quitting does not restore the chance OnEnter already spent. In a revive flow, quitting
		// is treated like a wrong answer.
		PreWarAnsPanel.SetActive( false );

        if (GameUIController.m_pIns.haveShowResurrect)
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
        }

		SoundController.m_pIns.PlaySoundByName( "Button", false );
	}

	/// <summary>
	/// Invoke_ClosePanel
	/// </summary>
	public void Invok_ClosePanel()
	{
		PreWarAnsPanel.SetActive( false );
	}
}
