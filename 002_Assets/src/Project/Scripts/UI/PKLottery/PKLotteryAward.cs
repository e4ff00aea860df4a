/*
 * Sets up one award slot on the lottery wheel. It picks the slot's icon and count text from the
 * award content string, then places the slot on a circle around a center transform. PKLotteryView
 * calls Init, and disabling the slot hands it back to that view through Recycle.
 */
using System;
using UnityEngine;

public class PKLotteryAward : MonoBehaviour {

    [SerializeField]
    private UISprite awardIcon, foodMenuBG;

    [SerializeField]
    private UILabel awardCountTxt, descTxt;
    
    protected PKLotteryView curView;

    protected WheelAward item;

    public virtual void Init(PKLotteryView _view, Transform _center, float _radius, float _countRadius, WheelAward _item, Color _outLineolor, Vector3 _localRot)
    {
        curView = _view;

        item = _item;

        awardCountTxt.effectColor = _outLineolor;
        if (null != foodMenuBG)
        {
            foodMenuBG.gameObject.SetActive(false);
        }

        //特殊处理实体类型
        if (item.IsEntity)
        {
            descTxt.transform.parent.gameObject.SetActive(true);
            descTxt.SetText(item.AwardCount);

            // AwardContent is read as ';'-separated "type:count" entries. Entity awards use only
            // the type of the first entry, leave the count label empty and show AwardCount in
            // descTxt instead.
            string[] nums = item.AwardContent.Split(';');
            string[] attachStrArr = nums[0].Split(':');

            awardCountTxt.SetText(string.Empty);

            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, (ChipType)int.Parse(attachStrArr[0]), ATTACHICON_TYPE.PK_SLOT);

        }
        else
        {
            descTxt.transform.parent.gameObject.SetActive(false);
            string[] nums = item.AwardContent.Split(';');
            // More than one entry is shown as a single box icon labelled "x1". A single entry such
            // as "5:3" shows the icon for type 5 with the label "x3", plus the food background
            // when that type passes IsFoodMenu.
            if (nums.Length > 1)
            {
                MailAwardIconTools.m_pIns.ShowBoxIcon(ref awardIcon, ATTACHICON_TYPE.PK_SLOT);
                awardCountTxt.SetText("x1");
            }
            else
            {
                string[] attachStrArr = nums[0].Split(':');
                awardCountTxt.SetText("x" + attachStrArr[1]);

                ChipType cType = (ChipType)int.Parse(attachStrArr[0]);
                MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, cType, ATTACHICON_TYPE.PK_SLOT);
                if(ExMethods.IsFoodMenu(cType) && null != foodMenuBG)
                {
                    foodMenuBG.gameObject.SetActive(true);
                }
            }

        }

        gameObject.name = item.AwardID.ToString() + "_" + item.Angle4Pos.ToString();

        // The slot sits _radius away along the award's angle; for example, Radian 0 puts it at
        // (_radius, 0, 0). The count label is offset by -dir * _countRadius in its parent's space,
        // so it points back toward the center along the same line.
        Vector3 dir = new Vector3(Mathf.Cos(item.Radian), Mathf.Sin(item.Radian), 0);



        transform.parent = _center;
        transform.localScale = Vector3.one;
        transform.localPosition = dir * _radius;

        awardCountTxt.transform.localPosition = -1 * dir * _countRadius;
        awardCountTxt.transform.localRotation = Quaternion.Euler(_localRot);



    }


    private void OnDisable()
    {
        // Assumes Init has already set curView before the slot is first disabled.
        curView.Recycle(this);
    }


}
