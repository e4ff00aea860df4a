/*
 * Shows the unlock-success popup. For the third and fourth suits it also unlocks that suit when
 * needed and refreshes the open views.
 */
using UnityEngine;
using GameLogicNew;

public class UnlockSuccessTip : MonoBehaviour
{

    //解锁角色的图标
    [SerializeField]
    public GameObject[] unlockRoleIconArr;

    //解锁角色的姓名
    [SerializeField]
    public UILabel unlockRoleNameTxt;


    //@para:解锁角色的下标、名称
    public void HandRoleSucesss(int _index, string _roleName,CLOTH_INDEX_TYPE _suitIndex)
    {
        for (int i = 0; i < unlockRoleIconArr.Length; i++)
        {
            this.unlockRoleIconArr[i].SetActive(false);
        }
        // _index is treated as 1-based, so role 1 shows element 0. An index of 0, or one above the
        // array length, throws.
        this.unlockRoleIconArr[_index - 1].SetActive(true);

        ExMethod.SetText(this.unlockRoleNameTxt, _roleName);
        this.gameObject.SetActive(true);

        unlockCloth(_index, _suitIndex);
    }

    private void unlockCloth(int _index, CLOTH_INDEX_TYPE _suitIndex)
    {
        // Suit indices other than the third and fourth do nothing more.
        if ((_suitIndex == CLOTH_INDEX_TYPE.FOURTH)
            || (_suitIndex == CLOTH_INDEX_TYPE.THIRD))
        {
            //如果已过期，就需要同解锁服装一样，重新购买服装 
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(_index, _suitIndex))
            {
                Singleton<SuitManager>.Instance.UnlockOneSuit(_index, _suitIndex, false);

                if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL)
                {
                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(_suitIndex, false, true);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
                }
            }
            // This refresh runs on the character panel whether or not the suit was just unlocked.
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
            {
                SuitPreviewLogic.m_pIns.DressThisSuit(_index, _suitIndex);
                SuitPreviewLogic.m_pIns.UpdateSuitButton();
                CharacterManager.m_pIns.UpdatePreviewSee();
                CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            }
        }
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        PopPackageLogic.m_pIns.Invoke_CloseHandRoleSucesssPanel();
        this.gameObject.SetActive(false);
    }
}
