/*
 * One icon cell in the selection grid. It shows its sprite and marks itself selected when its name
 * matches RegistPanel's current user icon; a click passes that name to RegistPanel.
 */
using UnityEngine;

public class IconViewItem : ViewItem<IconInfo>
{
    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private UISprite selection;

    public override void Init(IconInfo _info)
    {
        base.Init(_info);
        icon.spriteName = _info.IconName;
        ExMethod.SetSpriteDynamicMax(icon, ATLAS_TYPE.NONE, _info.IconName, ICONMAX.PNG_ICON_MAX_BIG);
        selection.gameObject.SetActive(icon.spriteName.Equals(RegistPanel.m_pIns.UserIcon.spriteName));
    }

    public void Invoke_Click()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        RegistPanel.m_pIns.SelectAndRefresh(icon.spriteName);
    }

}
