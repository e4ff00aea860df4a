/*
 * Blocks clicks on every NGUIButton at once while the shared static CanClick is false, and makes
 * setting normalSprite also change the sprite of a UISprite on the same object.
 */
using UnityEngine;

// 游戏改名的 NGUI 按钮：CanClick 为全局开关（动画、弹窗过程中禁止点击），normalSprite 同步到按钮图片
public class NGUIButton : UIButton
{
    public static bool CanClick = true;

    string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sp = GetComponent<UISprite>();
            if (sp != null)
            {
                sp.spriteName = value;
            }
        }
    }

    protected override void OnClick()
    {
        if (CanClick)
        {
            base.OnClick();
        }
    }
}
