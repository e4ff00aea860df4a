/*
 * Rank popups. ShowRankUpAward announces the new place with a medal for places 1 to 3 or a number
 * otherwise. AwardShow fills award slots with the rewards for every rank passed, merging coins and
 * gems, and lays them out with setAwardIcon. AwardShow deactivates the popup and does not show it.
 */
using UnityEngine;

public class RankAwardTip : MonoBehaviour {

    #region 成员变量

    [SerializeField]
    private TweenScale rankAwardTween;

    [SerializeField]
    private GameObject rank123;
    [SerializeField]
    private UISprite rank123Pic;
    [SerializeField]
    private UILabel rank123Txt;

    [SerializeField]
    private GameObject rank45;
    [SerializeField]
    private UILabel rank45Txt;

    [SerializeField]
    private UILabel awardDesc;
    [SerializeField]
    private UISprite[] awardPic;
    [SerializeField]
    private UILabel[] awardTxt;

    [SerializeField]
    private GameObject firstAwardObj;

    /// <summary>
    /// Horizontal bounds for the award slots; icons are spread evenly between them.
    /// </summary>
    [SerializeField]
    private float leftPosX = -140f;
    [SerializeField]
    private float rightPosX = 140f;

    /// <summary>
    /// Each slot's original scale, captured on the first setAwardIcon call so later rescaling
    /// starts from it instead of compounding.
    /// </summary>
    private Vector3[] awardPicBaseScale;


    #endregion


    #region 函数

    public void ShowRankUpAward(int _roleNum, string _name)
    {
        awardDesc.SetText("[B87859]您的名次超过了[-][f42f01]" + _name + "[-]，\n成为：[-]");

        // Places 1 to 3 use the Icon_Num sprite plus text; values of 0 or below also land here,
        // with the sprite name set but no text.
        if ((_roleNum <= 3))
        {
            rank123.SetActive(true);
            rank45.SetActive(false);

            rank123Pic.spriteName = "Icon_Num" + _roleNum;
            switch (_roleNum)
            {
                case 1:
                    rank123Txt.SetText("第一名");
                    break;
                case 2:
                    rank123Txt.SetText("第二名");
                    break;
                case 3:
                    rank123Txt.SetText("第三名");
                    break;
            }
        }
        else
        {
            rank123.SetActive(false);
            rank45.SetActive(true);

            rank45Txt.SetText(_roleNum);
        }

        gameObject.SetActive(true);
        rankAwardTween.PlayForward();
    }

    private void setAwardIcon(int _typeNumebr)
    {
        // Slots from n to the end are hidden; n must not exceed awardPic.Length or the later loop
        // indexes past the arrays.
        for (int i = awardPic.Length - 1; i >= _typeNumebr; i--)
        {
            awardPic[i].gameObject.SetActive(false);
        }

        if (awardPicBaseScale == null)
        {
            awardPicBaseScale = new Vector3[awardPic.Length];
            for (int i = 0; i < awardPic.Length; i++)
            {
                awardPicBaseScale[i] = awardPic[i].transform.localScale;
            }
        }

        for (int i = 0; i < _typeNumebr; i++)
        {
            awardPic[i].gameObject.SetActive(true);
            // Icons shrink as fewer are shown: the factor is 0.1 × (6 + n), so one icon gets 0.7,
            // two get 0.8 and four get 1.0 of base scale.
            Vector3 scale = new Vector3(awardPicBaseScale[i].x * (0.1f * (6 + _typeNumebr)), awardPicBaseScale[i].y * (0.1f * (6 + _typeNumebr)), 1f);

            awardPic[i].transform.localScale = scale;

            // A single icon sits at the midpoint (0 with the defaults); n icons are evenly spaced,
            // so n = 3 gives −140, 0 and 140.
            float posX = (_typeNumebr == 1) ? (leftPosX + rightPosX) * 0.5f : (leftPosX + (rightPosX - leftPosX) / (_typeNumebr - 1) * i);
            awardPic[i].transform.localPosition = new Vector3(posX, awardPic[i].transform.localPosition.y, 0);
        }
    }

    public void Invoke_RankAwardOK()
    {
        SoundController.m_pIns.PlaySoundByName("GetProp");
        gameObject.SetActive(false);
    }

    public void AwardShow(int _lastRank, int _bestRank)
    {
        gameObject.SetActive(false);

        // Going from second to first shows the dedicated first-place object and hides every slot
        // instead of listing rewards.
        if ((_bestRank == 1) && (_lastRank == 2))
        {
            firstAwardObj.SetActive(true);
            setAwardIcon(0);
        }
        else
        {
            firstAwardObj.SetActive(false);


            int index = 0;
            int coin = 0;
            int gem = 0;

            // Walks each rank gained, from _lastRank down to _bestRank + 1, reading
            // RankConfigLst[i − 2]; last 5 and best 2 read entries 3, 2 and 1.
            for (int i = _lastRank; i > _bestRank; i--)
            {
                RankAward award = RankInfo.RankConfigLst[i - 2].Award;
                // Coins share one slot: the first coin reward claims the next slot, and later ones
                // find it by the sprite name given to SetSpriteDynamicMax and add to its total, so
                // 100, 100 and 50 show X250.
                if (award.Coin != 0)
                {
                    if (coin == 0)
                    {
                        ExMethod.SetSpriteDynamicMax(awardPic[index], ATLAS_TYPE.MAIN_ATLAS, "ICON_Gold", 116, 85);
                        coin += award.Coin;
                        awardTxt[index].SetText("X" + coin);
                        index++;
                    }
                    else
                    {
                        for (int t = 0; t < index; t++)
                        {
                            if (awardPic[t].spriteName == "ICON_Gold")
                            {
                                coin += award.Coin;
                                awardTxt[t].SetText("X" + coin);

                            }
                        }
                    }
                }
                if (award.Gem != 0)
                {

                    // Gems merge into one slot the same way coins do.
                    if (gem == 0)
                    {
                        ExMethod.SetSpriteDynamicMax(awardPic[index], ATLAS_TYPE.OTHER_ATLAS, "ICON_A box of Lollipop", 91);
                        gem += award.Gem;
                        awardTxt[index].SetText("X" + gem);
                        index++;
                    }
                    else
                    {
                        for (int t = 0; t < index; t++)
                        {
                            if (awardPic[t].spriteName == "ICON_A box of Lollipop")
                            {
                                gem += award.Gem;
                                awardTxt[t].SetText("X" + gem);

                            }
                        }
                    }
                }
                // Each chip reward gets its own slot with no merging; only MotherChip and
                // XiaoMingChip set a new sprite here.
                if ((award.ChipObj != null) && (award.ChipObj.CCount != 0))
                {

                    switch (award.ChipObj.CType)
                    {

                        case ChipType.MotherChip:
                            ExMethod.SetSpriteDynamicMax(awardPic[index], ATLAS_TYPE.TUTORIAL_ATLAS, "Fragment_Mum", 91);
                            break;
                        case ChipType.XiaoMingChip:
                            ExMethod.SetSpriteDynamicMax(awardPic[index], ATLAS_TYPE.TUTORIAL_ATLAS, "Fragment_Xiaoming", 91);
                            break;
                    }

                    awardTxt[index].SetText("X" + award.ChipObj.CCount);
                    index++;
                }
            }

            // index is the number of filled slots, so those slots become visible and are laid out.
            setAwardIcon(index);
        }
    }

    #endregion


}
