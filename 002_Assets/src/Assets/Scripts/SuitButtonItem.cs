/*
 * One suit slot in the character panel's suit list. Init fills it for the role being previewed and
 * hides it when that role has no such suit. Otherwise it shows the icon, name and grade, dims
 * locked suits, and highlights the frame and tag when this suit is the one previewed. A click
 * dresses the suit, or FIRST when it is already previewed, and then has the preview, character and
 * panel logic refresh.
 */
using UnityEngine;

public class SuitButtonItem : MonoBehaviour
{
    [SerializeField]
    private UISprite rateSpr;
    [SerializeField]
    private UISprite tagSpr;
    [SerializeField]
    private UISprite suitSpr;
    [SerializeField]
    private UILabel suitName;
    [SerializeField]
    private UISprite descSpr;
    [SerializeField]
    private UISprite frameSpr;
    [SerializeField]
    private Animation frameAnim;
    [SerializeField]
    private UISprite maskSpr;
    [SerializeField]
    private UILabel descTxt;
    public CLOTH_INDEX_TYPE SuitIndex;

    int preSeeRoleType;
    
    bool haveThisSuit;
    bool isPreviewThisSuit;
    public void Init()
    {
        preSeeRoleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        Cloth _cloth = Singleton<ClothInfo>.Instance.GetClothInfo(preSeeRoleType, SuitIndex);
        // A missing Cloth row for this role and slot hides the whole button.
        if (null == _cloth) {
            gameObject.SetActive(false);
            return;
        }
        else {
            gameObject.SetActive(true);
        }
        
        isPreviewThisSuit = Singleton<SuitManager>.Instance.PreviewSuit(preSeeRoleType) == SuitIndex;
        
        suitSpr.spriteName = "Suit" + _cloth.RoleTypeName + "_" + (int)_cloth.SuitIndex;
        suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        suitSpr.MakePixelPerfect();
        // The icon is first sized to its native pixels and then capped. A width of 66 or more
        // becomes 65, with the height following the aspect; then a height of 75 or more becomes
        // 74. A 130x100 icon becomes about 65x50 and so stays under the height cap.
        if (suitSpr.width >= 66) {
            suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            suitSpr.width = 65;
        }
        if (suitSpr.height >= 75) {
            suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            suitSpr.height = 74;
        }

        suitName.SetText(_cloth.ClothName);
        rateSpr.spriteName = _cloth.ClothStart.GetSuitRateSpr();

        haveThisSuit = Singleton<SuitManager>.Instance.SuitIsUnlock(preSeeRoleType, SuitIndex);
        // Locked suits are drawn at 0.75. Multiplying Color.white also scales alpha, so locked
        // suits are slightly transparent as well.
        suitSpr.color = Color.white * (haveThisSuit ? 1 : 0.75f);
        frameSpr.color = Color.white * (haveThisSuit ? 1 : 0.75f);
        maskSpr.color = Color.white * (haveThisSuit ? 1 : 0.75f);

        frameSpr.spriteName = isPreviewThisSuit ? "Icon_Arrow circle" : "Icon_Yellow circle";
        if (isPreviewThisSuit) {
            frameAnim.Play();
        }
        else {
            frameAnim.Stop();
        }
        // The previewed frame is widened to 103; otherwise it is made square from its height.
        frameSpr.width = isPreviewThisSuit ? 103 : frameSpr.height;

        tagSpr.gameObject.SetActive(isPreviewThisSuit);
        if (isPreviewThisSuit) {
            tagSpr.spriteName = haveThisSuit ? "Icon_On" : "Icon_Try";
        }

        // Owned suits offer change or take-off, and locked suits offer try or cancel. descSpr is
        // optional, while descTxt always receives the matching text.
        if (haveThisSuit) {
            if (null != descSpr) {
                descSpr.spriteName = isPreviewThisSuit ? "Text_TakeOff" : "Text_Change";
            }
            descTxt.SetText(isPreviewThisSuit ? "脱下" : "换上");

        }
        else {
            if (null != descSpr) {
                descSpr.spriteName = isPreviewThisSuit ? "Text_Cancel" : "Text_Tryt";
            }
            descTxt.SetText(isPreviewThisSuit ? "取消" : "试穿");
        }
    }
    public void Invoke_ClickSuitBtn()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        // When MainPanelLogic reports an unlock role other than -1 and the character panel is not
        // open, that role is dressed instead of the one read in Init.
        int _unLockRole = MainPanelLogic.m_pIns.GetCurUnlockRole();
        if (_unLockRole != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL) {
            preSeeRoleType = _unLockRole;
        }
        CLOTH_INDEX_TYPE dressIndex;
        // Clicking the suit that is already previewed reverts to FIRST; the special effect is
        // shown only when dressing a different suit.
        if (isPreviewThisSuit)
        {
            dressIndex = CLOTH_INDEX_TYPE.FIRST;
        }
        else
        {
            dressIndex = SuitIndex;
            RoleModel.m_pIns.ShowSpecialEffect();//在主界面里也显示，战斗里也显示
        }
        SuitPreviewLogic.m_pIns.DressThisSuit(preSeeRoleType, dressIndex);
        SuitPreviewLogic.m_pIns.UpdateSuitButton();
        CharacterManager.m_pIns.UpdatePreviewSee();
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    }
}
