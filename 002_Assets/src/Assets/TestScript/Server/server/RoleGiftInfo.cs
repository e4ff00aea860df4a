/*
 * Carries one role gift's type, display state and finger-guide flag. It can be filled from typed
 * values, from three strings, or from a LitJson object read through the keys giftid, state and
 * finger.
 */
using UnityEngine;
using LitJson;

public struct RoleGiftStateInfo
{
    public ROLEGIFT_TYPE CurGiftType;
    public GIFT_STATE_TYPE CurGiftState;
    public bool CurFingerState;
    public RoleGiftStateInfo(ROLEGIFT_TYPE _giftType, GIFT_STATE_TYPE _giftState, bool _fingerState)
    {
        CurGiftType = _giftType;
        CurGiftState = _giftState;
        CurFingerState = _fingerState;
    }
    public RoleGiftStateInfo(string _giftType, string _giftState,string _fingerState)
    {
        CurGiftType = (ROLEGIFT_TYPE)int.Parse(_giftType);
        CurGiftState = ExMethod.Convert2EnumType<GIFT_STATE_TYPE>(_giftState);
        // Only the number 1 turns the finger flag on; 0 or any other number gives false, and text
        // that int.Parse can't read throws.
        CurFingerState = int.Parse(_fingerState) == 1;
    }
    public RoleGiftStateInfo(JsonData _roleGiftData)
    {
        CurGiftType = (ROLEGIFT_TYPE)int.Parse(_roleGiftData["giftid"].ToString());
        CurGiftState = ExMethod.Convert2EnumType<GIFT_STATE_TYPE>(_roleGiftData["state"].ToString());
        CurFingerState = int.Parse(_roleGiftData["finger"].ToString()) == 1;
    }
}
