/*
 * Fills one slot of the PK tree view with an opponent or player icon, a cross mark and a "You"
 * mark. The NPC overload shows the cross for passed slots and can reveal a known opponent after a
 * delay through Invoke. The role overload picks the current player's icon, a known role's icon or
 * the unknown icon. The icon size is set together with each sprite name: 60 x 60 for role icons
 * and 39 x 60 for the unknown icon.
 */
using UnityEngine;

public class PKTreeRoleInfo : MonoBehaviour
{
    public UISprite RoleIconTex;
    public GameObject XTex;
    public GameObject YouTex;
    public Animation IconAnim;
    public int CurIndex;
    /// <summary>
    /// Kept for showNpcIcon, which reads it after SetIcon has returned.
    /// </summary>
    private PKNPCType tNPCType = new PKNPCType();


    public void SetIcon(PKNPCType _npcType,int _index, bool _pass, bool _known = false, bool _animPlay = false)
    {
        CurIndex = _index;
        // The cross animation plays only when the cross goes from hidden to shown.
        if(XTex.activeSelf == false && _pass == true)
        {
            XTex.SetActive(_pass);
            XTex.GetComponent<Animation>().Play();
        }
        else
        {
            XTex.SetActive(_pass);
        }
        
        if (_known)
        {
            tNPCType = _npcType;
            RoleIconTex.SetAtlas(ATLAS_TYPE.At_GAME_ATLAS);
            RoleIconTex.spriteName = getRoleIconName((int)tNPCType);
            // The icon hides now; the question animation appears at 0.5 s and the real icon
            // replaces it at 0.9 s. Invoke finds these methods by name, so renaming them breaks
            // the reveal.
            if (_animPlay)
            {
                RoleIconTex.gameObject.SetActive(false);
                Invoke("showQuesAnim", 0.5f);
                Invoke("showNpcIcon", 0.9f);
            }
            
        }
        else
        {
            RoleIconTex.SetAtlas(ATLAS_TYPE.EXTRA_ATLAS);
            RoleIconTex.spriteName = getUnknowIconName();
            RoleIconTex.width = 39;
            RoleIconTex.height = 60;
        }
    }

    private void showQuesAnim()
    {
        SoundController.m_pIns.PlaySoundByName("Random", false);
        IconAnim.gameObject.SetActive(true);
    }
    private void showNpcIcon()
    {
        IconAnim.gameObject.SetActive(false);
        RoleIconTex.gameObject.SetActive(true);
        RoleIconTex.GetComponent<Animation>().Play();
        RoleIconTex.SetAtlas(ATLAS_TYPE.At_GAME_ATLAS);
        RoleIconTex.spriteName = getRoleIconName((int)tNPCType);
    }


    public void SetIcon(int _roleType, int _index, bool _thisTime, bool _known = false)
    {
        CurIndex = _index;
        if (_thisTime)
        {
            RoleIconTex.SetAtlas(ATLAS_TYPE.At_GAME_ATLAS);
            RoleIconTex.spriteName = getPlayerIconName();
            // The "You" mark is hidden for index 4.
            YouTex.SetActive(_index != 4);
        }
        else if (_known)
        {
            RoleIconTex.SetAtlas(ATLAS_TYPE.At_GAME_ATLAS);
            RoleIconTex.spriteName = getRoleIconName(_roleType);
            YouTex.SetActive(true);
        }
        else
        {
            RoleIconTex.SetAtlas(ATLAS_TYPE.EXTRA_ATLAS);
            RoleIconTex.spriteName = getUnknowIconName();
            YouTex.SetActive(false);
            RoleIconTex.width = 39;
            RoleIconTex.height = 60;
        }
    }

    private string getBGIconName(int _index)
    {
        // Example: index 9 gives "BGIcon2".
        return "BGIcon" + (_index >> 2);
    }

    private string getRoleIconName(int _roleType)
    {
        string str = IconTool.GetRoleIconName(_roleType,string.Empty);
        // Sets the size as a side effect, which callers rely on after setting the sprite.
        RoleIconTex.width = 60;
        RoleIconTex.height = 60;
        return str;
    }

    private string getUnknowIconName()
    {
        return "ICON_Random1";
    }

    private string getPlayerIconName()
    {
        int tIndex = PKRunningLogic.m_pIns.TurnID;
        // At turn 4 a text sprite is used instead of an icon; otherwise the history entry one past
        // the turn is read, e.g. TurnID 2 reads entry 3.
        if (tIndex == 4)
        {
            RoleIconTex.width = 60;
            RoleIconTex.height = 60;
            return "Text_You";
        }
        return getRoleIconName(PKLogic.m_pIns.PKHistoryInfo.HistoryMap[tIndex + 1].RoleType);
    }

}
