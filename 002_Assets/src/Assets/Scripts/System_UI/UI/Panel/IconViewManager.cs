/*
 * Defines icon entries made of an ID and a sprite name. The manager fills itself in its private
 * constructor from a fixed JSON array of six entries, with IDs 1 to 6 and names Role1 to Role6.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class IconInfo:Item
{
    public string IconName;

    public override void Init(JsonData _json)
    {
        ID = int.Parse(_json["id"].ToString());
        IconName = _json["icon_name"].ToString();
    }
}

public class IconInfoManager:ItemManager<IconInfo>
{

    private IconInfoManager()
    {
        string testStr = "{'icons':[{'id':1,'icon_name':'Role1'}," +
                                   "{'id':2,'icon_name':'Role2'}," +
                                   "{'id':3,'icon_name':'Role3'}," +
                                   "{'id':4,'icon_name':'Role4'}," +
                                   "{'id':5,'icon_name':'Role5'}," +
                                   "{'id':6,'icon_name':'Role6'}" +
                                   "]}";
        JsonData json = JsonMapper.ToObject(testStr);
        Init(json["icons"]);
    }

}
