/*
 * Drives the registration panel. It suggests random names that are fetched from the server in
 * batches and then handed out one per press, checks the typed name locally before sending it, and
 * routes the server reply. On success, the account and both rank logics are updated and the panel
 * stored by InitTitle is brought in and refreshed. On failure, the server's errcode is turned into
 * a message.
 */
using GameLogicNew.RoleLogicNew;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Regist panel.
/// 注册页面
/// </summary>
public class RegistPanel : BaseWin
{
	/// <summary>
	/// Set in Awake, so it points at the instance that woke most recently.
	/// </summary>
	public static RegistPanel m_pIns = null;
	public UnityEngine.Animation anim_Touzi;
	public bool FromLevelChoicePanel = false;

	[SerializeField]
	UILabel titleTxt;

	[SerializeField]
	UILabel userNameTxt;

	[SerializeField]
	public UISprite userIcon;//用户头像

	private string cachedName = string.Empty;

	/// <summary>
	/// Filled by getRndNameSuccess and consumed from the front by Invoke_RndUserName.
	/// </summary>
	private IList<string> nameLst = new List<string>();  // 候选名字集合


	/// <summary>
	/// Defaults to the PK entrance; InitTitle replaces it until it is called again.
	/// </summary>
	private PANEL_NAME callbackPanel = PANEL_NAME.PKENTERANCEPANEL;


	void Awake()
	{
		m_pIns = this;
	}


	public void Invoke_OpenIconSelectPanel()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.ICONSELECT_PANEL);
		// REGIST_PANEL is pushed as the icon panel is brought in, so it sits on the panel stack
		// behind it.
		UILogic.m_pIns.PushPanel(PANEL_NAME.REGIST_PANEL);
		IconViewManager.m_pIns.ShowMailInfo(Singleton<IconInfoManager>.Instance.ItemLst);
	}

	/// <summary>
	/// 用户头像 - UISprite
	/// </summary>
	/// <value>The user icon.</value>
	public UISprite UserIcon
	{
		get{
			return userIcon;
		}
	}

	/// <summary>
	/// Selects the and refresh.
	/// </summary>
	/// <param name="_spriteName">_sprite name.</param>
	public void SelectAndRefresh( string _spriteName )
	{
		// The chosen sprite name becomes userIcon.spriteName, which Invoke_Regist sends to the
		// server.
		ExMethod.SetSpriteDynamicMax (userIcon, ATLAS_TYPE.NONE, _spriteName, 90);

		IconViewManager.m_pIns.ShowMailInfo (Singleton<IconInfoManager>.Instance.ItemLst);
	}

	#region 用户名生成

	/// <summary>
	/// Invoke the rnd user name.
	/// 随机生成用户名
	/// </summary>
	public void Invoke_RndUserName()
	{
		// An empty list starts a server request, and the success handler refills the list and
		// calls back in here. A non-empty list shows its front name and removes it, so each press
		// gives a new name.
		if (nameLst.Count <= 0) {
			PopPackageLogic.m_pIns.ShowRequestCacheAnim (true, true);
			Singleton<ServerLogic>.Instance.GetRndName (getRndNameSuccess, getRndNameFail);
		} else {
			this.cachedName = nameLst [0];
			ExMethod.SetText (userNameTxt, nameLst [0]);
			nameLst.RemoveAt (0);
		}
	}


	/// <summary>
	/// Invokes the rnd user name and dice.
	/// 用户名 - 随机按钮的回调  - 同时播放骰子动画
	/// </summary>
	public void Invoke_RndUserNameAndDice()
	{
		anim_Touzi.Play ("Touzi");
		this.Invoke_RndUserName ();
	}

	/// <summary>
	/// Gets the rnd name success.
	/// 成功获取随机名字_帐户（便于注册）
	/// </summary>
	/// <param name="_param">_param.</param>
	private void getRndNameSuccess(string _param)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim (false, false);

		// The reply is split on '|', and the second part is JSON whose "u_name" holds the names.
		// For example, x|{"u_name":["A","B"]} fills the list with A and B, A is shown, and B is
		// left.
		JsonData nameLstData = JsonMapper.ToObject (_param.Split( '|' )[1])["u_name"];
		// The old list is kept when the reply carries no names.
		if (nameLstData != null && !nameLstData.Equals(string.Empty))
		{
			nameLst.Clear ();
			for (int i = 0; i < nameLstData.Count; ++i) {
				nameLst.Add (nameLstData [i].ToString ());
			}
			Invoke_RndUserName ();
		}
	}


	/// <summary>
	/// Gets the rnd name fail.
	/// 校验失败
	/// </summary>
	/// <param name="_param">_param.</param>
	private void getRndNameFail(string _param){

		PopPackageLogic.m_pIns.ShowRequestCacheAnim (false, false);
		// The list stays empty, so the next press sends a new request.
		PopPackageLogic.m_pIns.ShowRequestFail ("当前网络信号不好，请更换通畅的网络连接");

	}

	#endregion


	public void Invoke_Regist()
	{
		// The checks run in order and only the first failing rule is shown. Length counts UTF-16
		// characters, so eight Chinese characters pass and nine fail.
		if (userNameTxt.text.Equals (string.Empty)) {
			PopPackageLogic.m_pIns.ShowRequestFail ("用户名不能为空，请输入用户名！");
		} else if (userNameTxt.text.Length > 8) {
			
			PopPackageLogic.m_pIns.ShowRequestFail ("用户名不能多于8个字符！");
		} else if (userNameTxt.text.Contains (" ")) {
			PopPackageLogic.m_pIns.ShowRequestFail ("用户名内有空格，请去掉空格！");
		} else if (isAllNum(userNameTxt.text)) {
			PopPackageLogic.m_pIns.ShowRequestFail ("用户名不能是纯数字，请加入汉字或拼音！");
		} else {
			PopPackageLogic.m_pIns.ShowRequestCacheAnim( true, true );
			Singleton<ServerLogic>.Instance.Regist (userNameTxt.text, userIcon.spriteName, registSuccess, registFail);
		}
	}

	/// <summary>
	/// Returns true only if every character is an ASCII digit, so "123" gives true and "12a" gives
	/// false. An empty string would give true, but Invoke_Regist rejects empty names first.
	/// </summary>
	private bool isAllNum(string _str)
	{
		for (int i = 0; i < _str.Length; i++) {
			char tt = _str [i];
			if (tt < '0' || tt > '9')
				return false;
		}
		return true;
	}


	private void registSuccess(string _param)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim( false, false );

		// The success JSON is also the second '|' part, and its "rank" field is parsed as an int.
		JsonData resultData = JsonMapper.ToObject (_param.Split( '|' )[1]);

		UserAccount.Instance.RegistSuccess (resultData);
		Singleton<ClientRankLogic>.Instance.RegistSuccess (UserAccount.Instance, int.Parse(resultData["rank"].ToString()));
		Singleton<FunnyRankLogic>.Instance.RegistSuccess (UserAccount.Instance);

		// The callback panel is pushed just before BringLastPanelIn, the same push-then-bring
		// order Invoke_Cancle uses.
		UILogic.m_pIns.PushPanel (this.callbackPanel);
		UILogic.m_pIns.BringLastPanelIn ();

		if (this.callbackPanel == PANEL_NAME.RANKLST_PANEL ){
			RankPanel.m_pIns.Invoke_ShowCurRankLst();
		}else if (this.callbackPanel == PANEL_NAME.FUNNYRANKLST_PANEL ){
			FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
		}else{
			PKEntrancePanelLogic.m_pIns.Init();
		}
	}

	private void registFail(string _param)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim( false, false );

		// A reply with no '|', bad JSON, or a non-integer errcode throws and falls through to the
		// catch message.
		try
		{
			JsonData resultData = JsonMapper.ToObject (_param.Split( '|' )[1]);
			if(resultData.ContainsKey ("errcode")){
				int errCode = int.Parse (resultData ["errcode"].ToString ());
				// The codes -10, -11 and -12 select the messages for a name already used, a bad
				// format and disallowed words. Any other code gets the generic server message.
				if (errCode == -10) {
					PopPackageLogic.m_pIns.ShowRequestFail( "好可惜，这么好的名字已被使用过了，换个试试看！" );
				} else if(errCode == -11){
					PopPackageLogic.m_pIns.ShowRequestFail ("用户名格式不正确！");
				}else if (errCode == -12){
					PopPackageLogic.m_pIns.ShowRequestFail ("名字内有不和谐的词语，换个试试看！");
				}else{
					PopPackageLogic.m_pIns.ShowRequestFail( "服务器出现未知错误，请稍后重试！" );
				}
			}else{
				PopPackageLogic.m_pIns.ShowRequestFail( "服务器出现未知错误，请更改后重试！" );
			}
		}catch{
			PopPackageLogic.m_pIns.ShowRequestFail ("服务器校验失败，请稍后重试！");
		}
	}

	private void Start()
	{
		// A user who is not yet registered sees a suggested name as soon as the panel starts.
		if (!UserAccount.Instance.IsRegisted) {
			this.Invoke_RndUserName ();
		}
	}




	/// <summary>
	/// Raises the disable event.
	/// 注意这里（活动关）
	/// </summary>
	void OnDisable(){
		// The flag is cleared whenever the panel is disabled, so it only affects a cancel made
		// while the panel stays open.
		FromLevelChoicePanel = false;
	}

	public void Invoke_Cancle()
	{
		// Coming from level choice, nothing is pushed and BringLastPanelIn gets the existing stack
		// top. Otherwise INIT_PANEL is pushed first.
		if (FromLevelChoicePanel) {
			FromLevelChoicePanel = false;
		} else {
			UILogic.m_pIns.PushPanel (PANEL_NAME.INIT_PANEL);
		}
		UILogic.m_pIns.BringLastPanelIn ();
	}

	/// <summary>
	/// Inits the title.
	/// 初始化标题
	/// </summary>
	/// <param name="_title">_title.</param>
	public void InitTitle( string _title, PANEL_NAME _callbackPanel )
	{
		this.callbackPanel = _callbackPanel;
		ExMethod.SetText (titleTxt, _title);
	}

}
