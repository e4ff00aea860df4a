using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// his script for character panel ,need add MonoBehaviour
/// </summary>
public class PandaSuitManager : HeroSuitManager
{
    public List<Texture> BambooText;
    public GameObject BambooObj;
    public override void ChangeSuit(CLOTH_INDEX_TYPE _index, bool _npc = false, bool _inGame = false)
    {
        base.ChangeSuit(_index, _npc, _inGame);
        // Suit index 1 uses element 0, so BambooText needs an entry for every suit index.
        BambooObj.ChangeTex(BambooText[_index.GetSuitIndex() - 1]);
    }
}
