/*
 * Displays one leaderboard row, setting the ranking badge, a role portrait sized from a fixed
 * table, a name and a score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankItemInfo : MonoBehaviour
{
    public UISprite RankIcon;
    public UISprite Icon;
    public UILabel Name;
    public UILabel Score;

    public static IDictionary<string, Vector2> roleIconSizeMap = new Dictionary<string, Vector2>()
      {
            { "Role1",new Vector2(45,45)},
            { "Role2",new Vector2(45,50)},
            { "Role3",new Vector2(50,50)},
            { "Role4",new Vector2(37,42)},
            { "Role5",new Vector2(52,51)},
            { "Role6",new Vector2(49,51)}
        };
    public void InitItemDec(string _rankIconName, string _iconName, string _name, int _score, bool _roleSelf = false)
    {
        RankIcon.spriteName = _rankIconName;
        UpdateIcon(_iconName);
        ExMethod.SetText(Name, _name);
        ExMethod.SetText(Score, _score);

        if (_roleSelf)
        {
            // Raised by 10 so the player's own badge and portrait draw above neighbouring rows.
            RankIcon.depth += 10;
            Icon.depth += 10;
        }
    }

    //更新我的得分
    public void SetScore(int _score)
    {
        ExMethod.SetText(Score, _score);
    }

    //更新头像信息 图片尺寸可能大小不一
    public void UpdateIcon(string _iconName)
    {
        Icon.spriteName = _iconName;
        // The icon name must be a key in roleIconSizeMap; any other name makes the dictionary
        // lookup throw.
        Icon.width = (int)(roleIconSizeMap[_iconName].x);
        Icon.height = (int)(roleIconSizeMap[_iconName].y);
    }

    public void UpdateRankIcon(string _rankIconName, int _rankIndex)
    {
        RankIcon.spriteName = _rankIconName;
        ResizeRankIcon(_rankIndex);
    }

    public void ResizeRankIcon(int _rankIndex)
    {
        // Rows 0 to 2, the top three places, get the large badge size 69 by 59; row 3 and below
        // get 26 by 34.
        if (_rankIndex >= 3)
        {
            RankIcon.width = 26;
            RankIcon.height = 34;
        }
        else
        {
            RankIcon.width = 69;
            RankIcon.height = 59;
        }
    }
}
