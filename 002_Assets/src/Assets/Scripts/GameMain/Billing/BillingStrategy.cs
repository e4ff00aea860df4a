/*
 * Shows one purchase prompt for a hero: an offer for that hero's next locked suit, or else a VIP
 * upgrade offer, or nothing. Init stores the hero type and calls Refresh, which first picks the
 * suit slot through refreshSuitIndex and then turns on only the matching root plus the shared
 * effect object. The two click handlers wired in Awake read the heroType and clothIndexType left
 * by the last Refresh. Suit icon placement and width come from a per-hero table that the
 * constructor fills, so Refresh only works for the six hero types listed there.
 */
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class BillingStrategy : MonoBehaviour {
    [SerializeField]
    protected Transform vipRoot;
    [SerializeField]
    protected NGUIButton vipBtn;
    [SerializeField]
    protected UISprite vipIcon;
    [SerializeField]
    protected Transform suitRoot;
    [SerializeField]
    protected NGUIButton suitBtn;
    [SerializeField]
    protected UISprite suitIcon;
    [SerializeField]
    protected GameObject effectObj;
    /// <summary>
    /// -1 means Init has not run yet, and Refresh returns straight away until it does.
    /// </summary>
    protected int heroType = -1;
    /// <summary>
    /// Written by refreshSuitIndex and read by the suit click handler, so a click buys the slot
    /// chosen at the last Refresh.
    /// </summary>
    protected CLOTH_INDEX_TYPE clothIndexType;

    /// <summary>
    /// Local position and target width used to lay out the suit icon sprite for one hero.
    /// </summary>
    private struct SuitIconInfo {
        public Vector3 IconPos;
        public int Width;
        public SuitIconInfo(Vector3 _iconPos,int _width) {
            IconPos = _iconPos;
            Width = _width;
        }
    }
    private System.Collections.Generic.IDictionary<int, SuitIconInfo> suitIconInfoMap;

    private void Awake(){
		// Both handlers ignore clicks while the game is paused, and in level mode once the finish
		// state has left INIT, so no purchase screen opens after a level has ended.
		EventDelegate.Set(suitBtn.onClick, ()=>{
            if (GameUIController.m_pIns.m_PauseGame)
            {
                return;
            }
            if (Singleton<GameModeControl>.Instance.IsInLevelMode() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag != LEVEL_FINISH_STATE.INIT)
            {
                return;
            }
            // The flag is set and the game paused before the purchase UI opens, so that UI can
            // tell it was reached from this main-panel prompt.
            GameRunningData.m_pIns.BillingFromMainPanel = true;
            GameUIController.m_pIns.PauseGame(true);
            SuitCharacterPanel.m_pInstance.CharacterPanelBuySuitBtn(heroType, clothIndexType);
        });

        EventDelegate.Set(vipBtn.onClick, ()=>{
            if (GameUIController.m_pIns.m_PauseGame)
            {
                return;
            }
            if (Singleton<GameModeControl>.Instance.IsInLevelMode() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag != LEVEL_FINISH_STATE.INIT)
            {
                return;
            }
            GameRunningData.m_pIns.BillingFromMainPanel = true;
            GameUIController.m_pIns.PauseGame(true);
            // The VIP panel is brought in and MAIN_PANEL is pushed before OnEnter runs.
            UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.MAIN_PANEL);
            VipSystemPanelLogic.m_pIns.OnEnter(null, null , true );
            SoundController.m_pIns.PlaySoundByName("Button",false);
        });
    }

    public void Init(int _heroType) {
        heroType = _heroType;
        Refresh();
    }

    /// <summary>
    /// Picks FOURTH only when the hero has a fourth suit and it is still locked; a hero without
    /// one, or with it already unlocked, falls back to THIRD.
    /// </summary>
    protected void refreshSuitIndex() {
        if (Singleton<GameRunningInfo>.Instance.HasFourthSuit(heroType))
        {
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(heroType, CLOTH_INDEX_TYPE.FOURTH))
            {
                clothIndexType = CLOTH_INDEX_TYPE.FOURTH;
            }
            else
            {
                clothIndexType = CLOTH_INDEX_TYPE.THIRD;
            }
        }
        else
        {
            clothIndexType = CLOTH_INDEX_TYPE.THIRD;
        }
    }

    public void Refresh() {
        if (heroType==-1) {
            return;
        }
        refreshSuitIndex();
        // All three objects are hidden first, so when the suit is unlocked and VIP is at max
        // level, nothing stays visible.
        suitRoot.gameObject.SetActive(false);
        vipRoot.gameObject.SetActive(false);
        effectObj.SetActive(false);
        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(heroType, clothIndexType)){
            Cloth cloth = Singleton<ClothInfo>.Instance.GetClothInfo(heroType, clothIndexType);
            // heroType must be one of the six keys added in the constructor, because the
            // dictionary indexer throws for any other value.
            suitIcon.gameObject.transform.localPosition = suitIconInfoMap[heroType].IconPos;
            // The sprite name is built as "Suit", the cloth's RoleTypeName, an underscore and its
            // SuitIndex, then sized to the hero's table width.
            ExMethod.SetSpriteDynamicByWidthOrHigh(suitIcon, "Suit" + cloth.RoleTypeName + "_" + cloth.SuitIndex, suitIconInfoMap[heroType].Width, true);
            suitRoot.gameObject.SetActive(true);
            effectObj.SetActive(true);
        }else if (!Singleton<VipRunningData>.Instance.IsMaxVipLevel){
            // CurVipLevel must be a key of ViplevelTagMap; the same tag becomes both the icon
            // sprite and the button's normal sprite.
            string vipTag = Singleton<GameRunningInfo>.Instance.ViplevelTagMap[Singleton<VipRunningData>.Instance.CurVipLevel];
            vipIcon.spriteName = vipTag;
            vipBtn.normalSprite = vipTag;
            vipRoot.gameObject.SetActive(true);
            effectObj.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the icon table when the component is created, so it exists before Awake or Refresh use
    /// it; a hero added elsewhere needs an entry here.
    /// </summary>
    public BillingStrategy()
    {
        System.Collections.Generic.Dictionary<int, SuitIconInfo> _dict = new System.Collections.Generic.Dictionary<int, SuitIconInfo>();
        _dict.Add(HeroType.TuTu, new SuitIconInfo(new Vector3(-1f,-3f,0f), 65));
        _dict.Add(HeroType.TTFather, new SuitIconInfo(new Vector3(-3f, -4f, 0f), 75));
        _dict.Add(HeroType.TTMother, new SuitIconInfo(new Vector3(-1f,4f,0f), 65));
        _dict.Add(HeroType.ZhuangZhuang, new SuitIconInfo(new Vector3(1f,-4f,0f), 65));
        _dict.Add(HeroType.ShuaZi, new SuitIconInfo(new Vector3(-1f, 0f, 0f), 75));
        _dict.Add(HeroType.XiaoMei, new SuitIconInfo(new Vector3(-1f, 7f, 0f), 73));
        suitIconInfoMap = _dict;
    }
}
