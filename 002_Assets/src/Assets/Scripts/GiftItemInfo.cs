/*
 * Sets a gift slot's sprite by name, resizes it to the sprite's native size, and writes the count
 * as "x" plus the number, such as x3.
 */
using UnityEngine;

// 灯笼商店礼包里的一样物品：图标和数量
public class GiftItemInfo : MonoBehaviour
{
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel numTxt;

    public void Init(string _spriteName, int _num)
    {
        icon.spriteName = _spriteName;
        icon.MakePixelPerfect();
        numTxt.SetText("x" + _num);
    }
}
