/*
 * Holds one award row: Init reads rank and award from JSON, and the award text is split on ':'
 * into a type name and a count, so "type:3" gives count 3.
 */
using System;

using LitJson;

public class RankAwardItem : Item
{
    public int CurSeasonID;

    private string awardContent;
    public string AwardContent {
        get {
            return awardContent;
        }
        set {            
            awardContent = value;
            awardArr = awardContent.Split(':');
        }
    }

    public int Rank;

    private string[] awardArr;

    public override void Init(JsonData _json) {
        // ID is set to the rank as well.
        ID = Rank = int.Parse(_json["rank"].ToString());
        AwardContent = _json["award"].ToString();
    }

    public ChipType AwardType {
        get {
            return ExMethod.Convert2EnumType<ChipType>(awardArr[0]);
        }
    }

    public int AwardCount {
        get {
            return int.Parse(awardArr[1]);
        }
    }

    public override string ToString() {
        return CurSeasonID + "\t" + Rank + "\t" + AwardContent;
    }
}
