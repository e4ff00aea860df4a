/*
 * Shows one attachment entry as an icon and an "X"-prefixed count, so a value of 3 appears as
 * "X3". The food-menu background shows only when that optional sprite is assigned and the chip
 * type is a food menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttachIconItem : MonoBehaviour {

    public UISprite AttachIcon;
    public UILabel AttachCountTxt;
    public UISprite foodMenuBG;
    public void Init(KeyValuePair<ChipType, int> _item, ATTACHICON_TYPE _type)
    {
        MailAwardIconTools.m_pIns.SetSprite(ref AttachIcon, _item.Key, _type);
        ExMethod.SetText(AttachCountTxt, "X" + _item.Value.ToString());

        if (null != foodMenuBG)
        {
            foodMenuBG.gameObject.SetActive(false);
            if (ExMethods.IsFoodMenu(_item.Key))
            {
                foodMenuBG.gameObject.SetActive(true);
            }
        }

    }

}
