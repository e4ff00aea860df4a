/*
 * Shows the popup that offers a locked role. It sets the role icon and name, reads the unlock
 * cost, and shows either the enough-currency or the not-enough button group. Init must run first,
 * because the shortfall text and both buy handlers go through the stored SuitCharacterPanel.
 */
using UnityEngine;
using GameLogicNew;

public class UnlockNewRoleTip : MonoBehaviour
{

    public UISprite NewRoleText;                 //新角色的图标
    public UILabel ChipDescTxt;                  //新角色碎片说明
    public UILabel CandyNotEnough2Role;
    public UILabel CandyNotEnough2RoleCandy;
    public UILabel CandyNotEnough2Role4B;
    public UILabel CandyNotEnough2RoleCandy4B;
    public UILabel CandyNotEnough2Role4C;
    public UILabel CandyNotEnough2RoleCandy4C;
    public UILabel CandyNotEnough2Role4MM;
    public UILabel CandyNotEnough2RoleCandy4MM;
    public UILabel RoleNeedBuyCandyTxt;          //购买新角色需要的虚拟币：数量
    public GameObject RoleCandyEnoughObj;        //虚拟币足够：购买，取消
    public GameObject RoleCandyNotEnoughObj;     //虚拟币不足：直接购买，取消
    public GameObject PigADObj;
    public Transform NoButtonObj;                //取消按钮
    public Transform BuyButtonObj;               //购买按钮
    private SuitCharacterPanel suitCharacterPanel;
    private RoleStrategyView _curStrategyView;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        this.suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowUnlockNewRolePop(int _role, string _roleName, Cloth _suitInfo)
    {
        // Both buttons are reset here because the pig-offer branch below moves them, and those
        // positions would otherwise carry into the next popup.
        BuyButtonObj.transform.localPosition = new Vector3(100f, -119f, 0f); //重置直接购买按钮位置
        this.NoButtonObj.localPosition = new Vector3(-133f, -212f, 0f);      //重置取消按钮位置
        NewRoleText.spriteName = IconTool.GetNewRoleIconName(_role, string.Empty);
        // Free aspect lets MakePixelPerfect take the sprite's native size. Switching to
        // BasedOnHeight with height 200 then scales the width to keep that ratio.
        NewRoleText.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        NewRoleText.MakePixelPerfect();
        NewRoleText.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        NewRoleText.height = 200;

        //显示解锁新角色的碎片图标及说明
        StudyItemType _chipType = RolePropertyManager.m_pIns.GetRoleConfig(_role).RoleChip;

        ExMethod.SetText(this.ChipDescTxt, _roleName);

        //解锁角色用的虚拟币是宝石还是金币
        CurrencyTypeValuePair[] _needCurrencys = GameRunningData.m_pIns.ComputeUnlockNeed(_role);

        // These defaults apply to an empty array; otherwise only the last pair's value and type
        // are kept.
        int _needCandyCount = 0;
        CURRENCY_TYPE _currencyType = CURRENCY_TYPE.GEM;
        for (int i = 0; i < _needCurrencys.Length; i++)
        {
            _needCandyCount = (int)_needCurrencys[i].CurrencyValue;
            _currencyType = _needCurrencys[i].CurrencyType;
        }
        ExMethod.SetText(this.RoleNeedBuyCandyTxt, "x" + _needCandyCount);

        //解锁角色虚拟币不够，缺多少虚拟币
        int _needCandyCountTemp = (int)((Int)_needCandyCount
            - GameRunningData.m_pIns.CurrencyInfoMap[_currencyType].CurrencyValue);

        // The shortfall above is cost minus balance, so 500 needed with 320 held gives 180, and
        // that value goes to the panel's message.
        if (!ExMethod.IsCurrencyEnoughForDT(
            GameRunningData.m_pIns.CurrencyInfoMap, _needCurrencys))
        {
            this.RoleCandyNotEnoughObj.SetActive(true);
            this.RoleCandyEnoughObj.SetActive(false);
            // The string must contain a ';' that splits the message from the amount, or arr[1]
            // throws IndexOutOfRangeException. The same pair goes to all four label variants.
            string n = this.suitCharacterPanel.GetCurrencyNotEnoughtStr(_currencyType, _needCandyCountTemp, true);
            var arr = n.Split(';');
            ExMethod.SetText(this.CandyNotEnough2Role, arr[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy, arr[1]);
            ExMethod.SetText(this.CandyNotEnough2Role4B, arr[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy4B, arr[1]);
            ExMethod.SetText(this.CandyNotEnough2Role4C, arr[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy4C, arr[1]);
            ExMethod.SetText(this.CandyNotEnough2Role4MM, arr[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy4MM, arr[1]);
            this.PigADObj.SetActive(false);
            // The pig offer appears only when ShouldPigGift accepts the shortfall, and it pushes
            // both buttons down.
            if (Singleton<GameRunningInfo>.Instance.ShouldPigGift(_needCandyCountTemp))
            {
                this.PigADObj.SetActive(true);
                this.BuyButtonObj.localPosition = new Vector3(97f, -318f, 0f);
                this.NoButtonObj.localPosition = new Vector3(-133f, -413f, 0f);
            }
        }
        else
        {
            this.RoleCandyNotEnoughObj.SetActive(false);
            this.RoleCandyEnoughObj.SetActive(true);
            var gemEnBtn = this.RoleCandyEnoughObj.transform;
            gemEnBtn.localPosition = new Vector2(96, -214);
        }
        this.gameObject.SetActive(true);
        this.curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurGemBuyGift, Singleton<RoleGiftManager>.Instance.EnableGemBuyFingerGuid, false);
        Singleton<CollectManager>.Instance.RoleDisplay(_role);
    }

    public void Show( bool _state )
    {
        this.gameObject.SetActive( _state );
    }

    /// <summary>
    /// Closing resumes the game start when the character panel asked for an unlock before starting.
    /// </summary>
    public void Invoke_CloseBuyTwo()
    {
        this.gameObject.SetActive(false);
        if (CharacterPanelLogic.m_pIns.ShowNeedUnlockBeforeStartGame)
        {
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
    }

    //不足时纯购买角色
    public void Invoke_BuyNewRoleNotEnough()
    {
        this.suitCharacterPanel.Invoke_BuyNewRoleNotEnough();
        this.gameObject.SetActive( false );
    }

    //足够时纯购买新角色
    public void Invoke_BuyNewRoleEnough()
    {
        this.suitCharacterPanel.Invoke_BuyNewRoleEnough();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// RoleStrategyView is looked up on this object on first use and cached.
    /// </summary>
    protected RoleStrategyView curStrategyView
    {
        get
        {
            if (null == this._curStrategyView)
            {
                this._curStrategyView = this.GetComponent<RoleStrategyView>();
            }
            return this._curStrategyView;
        }
    }
}
