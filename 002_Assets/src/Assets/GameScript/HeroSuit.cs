/*
 * Tracks which suits one hero has unlocked and which one is worn, both as CLOTH_INDEX_TYPE bit
 * flags. They are persisted through LocalInfoLogic under the hero type followed by "AllSuit" or
 * "CurSuit". The setters write through to storage, and the constructor reads both values with a
 * default of 1.
 */
using System;

public class HeroSuit
{
    public int HeroType { get; private set; }
    CLOTH_INDEX_TYPE allClothInfo;
    public CLOTH_INDEX_TYPE AllClothInfo {
        get {
            return allClothInfo;
        }
        private set {
            allClothInfo = value;
            LocalInfoLogic.m_pIns.SetInt(HeroType + "AllSuit", (int)allClothInfo);
        }
    }
    CLOTH_INDEX_TYPE curClothInfo;
    public CLOTH_INDEX_TYPE CurClothInfo {
        get {
            return curClothInfo;
        }
        private set {
            curClothInfo = value;
            LocalInfoLogic.m_pIns.SetInt(HeroType + "CurSuit", (int)curClothInfo);
        }
    }

    public HeroSuit(int _heroType)
    {
        this.HeroType = _heroType;
        // Assigns the backing fields directly, so loading does not write the values back to
        // storage.
        this.allClothInfo = (CLOTH_INDEX_TYPE)LocalInfoLogic.m_pIns.GetInt(HeroType + "AllSuit", 1); ;
        this.curClothInfo = (CLOTH_INDEX_TYPE)LocalInfoLogic.m_pIns.GetInt(HeroType + "CurSuit", 1); ;
    }

    public HeroSuit UnlockOneSuit(CLOTH_INDEX_TYPE _clothIndex)
    {
        AllClothInfo |= _clothIndex;
        return this;
    }

    /// <summary>
    /// If every bit of the index is unlocked, the index becomes the worn value. Otherwise &amp;
    /// binds before |, so the worn bits that are unlocked are kept and the index's bits are added
    /// to them.
    /// </summary>
    public HeroSuit DressOneSuit(CLOTH_INDEX_TYPE _clothIndex)
    {
        if ((AllClothInfo & _clothIndex) == _clothIndex) {
            CurClothInfo = _clothIndex;
        }
        else {
            CurClothInfo = CurClothInfo & AllClothInfo | _clothIndex;
        }
        return this;
    }

    public CLOTH_INDEX_TYPE NowDressSuit()
    { 
        // Masks out any worn bits that are not unlocked.
        return CurClothInfo & AllClothInfo;
    }

    /// <summary>
    /// Counts set bits at positions 1 through the number of enum members.
    /// </summary>
    public int NowUnlockNumber()
    {
        int length = Enum.GetValues(typeof(CLOTH_INDEX_TYPE)).Length;
        int cnt = 0;
        for (int i = length; i > 0; i--) {
            if (((int)AllClothInfo >> i & 1) == 1)
                cnt++;
        }
        return cnt;
    }
}
