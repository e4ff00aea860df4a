/*
 * Shows a boss sprite sized to its native pixels and a clothing status. When the item is owned,
 * the "get" marker is shown with 已获得; otherwise the label reads 请开宝箱 if the item comes from a box,
 * or 未获得 if it does not.
 */
using UnityEngine;

public class BossIcon : MonoBehaviour {

    [SerializeField]
    private UISprite bossIcon;

    [SerializeField]
    private GameObject getObj;

    [SerializeField]
    private UILabel clothTxt;

    public void SetBossIcon( string _icon )
    {
        bossIcon.spriteName = _icon;
        bossIcon.MakePixelPerfect();
    }

    public void UpdateClothShow(bool _get, bool _inBox)
    {
        getObj.SetActive(_get);

        if (_get)
        {
            ExMethod.SetText(clothTxt, "已获得");
        }
        else
        {
            if (_inBox)
            {
                ExMethod.SetText(clothTxt, "请开宝箱");
            }
            else
            {
                ExMethod.SetText(clothTxt, "未获得");
            }
        }
    }
}
