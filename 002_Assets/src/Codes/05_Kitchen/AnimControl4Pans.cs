/*
 * Drives the kitchen pan animations from cooking state. One shared Animation slides between the
 * two pans, and per-pan Animations play the lid opening, cooking and speed-up shake. curStove
 * records which pan is in front, so a slide plays only on a real switch, and UpdatePansAnim
 * realigns it with the data by snapping instead of animating. The full-buff effect is hidden by a
 * delayed Invoke, which ResetAnim and each new buff call cancel first.
 */
using UnityEngine;

// 厨房两口锅的动画：切换锅、开盖、按锅状态播放烹饪、点击加速、暴启满格特效。下标 0 为一号锅，1 为二号锅
public class AnimControl4Pans : MonoBehaviour
{
    const string ANIM_TO_ONE = "Pans_ToOne";
    const string ANIM_TO_TWO = "Pans_ToTwo";
    const string ANIM_COVER_OPEN = "Cover_Open";
    const string ANIM_COOKING = "Pan_Cooking";
    const string ANIM_ADD_SPEED = "Pan_AddSpeed";

    [SerializeField]
    private Animation pansAnim;
    [SerializeField]
    private Animation[] coverAnims;
    [SerializeField]
    private Animation[] panAnims;
    [SerializeField]
    private GameObject buffFullEff;
    // 加速获得的奖励特效：0 金币，1 宝石
    [SerializeField]
    private GameObject[] addSpeedEffs;

    private CK_Stove curStove = CK_Stove.One;

    private int index(CK_Stove _stove)
    {
        return _stove == CK_Stove.Two ? 1 : 0;
    }

    public void ResetAnim()
    {
        // coverAnims and panAnims are paired by index, so panAnims needs at least as many entries
        // as coverAnims.
        for (int i = 0; i < coverAnims.Length; i++)
        {
            coverAnims[i].Stop();
            panAnims[i].Stop();
        }
        buffFullEff.SetActive(false);
        for (int i = 0; i < addSpeedEffs.Length; i++)
        {
            addSpeedEffs[i].SetActive(false);
        }
        CancelInvoke("endCookBuffFull");
        ResetAnim_ExchangePan(CK_Stove.One);
    }

    // 直接停在该锅（切换动画的末帧）
    public void ResetAnim_ExchangePan(CK_Stove _stove)
    {
        curStove = _stove;
        string clip = _stove == CK_Stove.Two ? ANIM_TO_TWO : ANIM_TO_ONE;
        pansAnim.Play(clip);
        AnimationState state = pansAnim[clip];
        if (state != null)
        {
            // Setting time to the clip length jumps to the last frame, so the pan appears already
            // switched with no visible motion.
            state.time = state.length;
        }
    }

    public void InvokeAnim_ExchangePan(CK_Stove _stove)
    {
        // Returning when this pan is already in front keeps the slide from replaying from its
        // first frame.
        if (curStove == _stove)
        {
            return;
        }
        curStove = _stove;
        pansAnim.Play(_stove == CK_Stove.Two ? ANIM_TO_TWO : ANIM_TO_ONE);
    }

    public void UpdatePansAnim(NCookStove _stove1, NCookStove _stove2, NCookStove _curStove)
    {
        if (_curStove.StoveType != curStove)
        {
            ResetAnim_ExchangePan(_curStove.StoveType);
        }
        updatePan(0, _stove1);
        updatePan(1, _stove2);
    }

    private void updatePan(int _index, NCookStove _stove)
    {
        if (_stove.Creating)
        {
            // The IsPlaying check keeps a running cooking clip from restarting on every update.
            if (!panAnims[_index].IsPlaying(ANIM_COOKING))
            {
                panAnims[_index].Play(ANIM_COOKING);
            }
        }
        else
        {
            panAnims[_index].Stop();
        }
    }

    public void OpenCoverOnclick(CK_Stove _stove)
    {
        coverAnims[index(_stove)].Play(ANIM_COVER_OPEN);
    }

    // 暴启：满格时显示特效，持续 FullTime 秒
    public void PlayCookBuffFullAnim(bool _full, CookTouch _touch)
    {
        // Cancelling first keeps an earlier timer from hiding the effect early when the buff fills
        // again.
        CancelInvoke("endCookBuffFull");
        buffFullEff.SetActive(_full);
        if (_full)
        {
            Invoke("endCookBuffFull", _touch.FullTime);
        }
    }

    private void endCookBuffFull()
    {
        buffFullEff.SetActive(false);
    }

    // 点击加速：锅抖动；type 1 得金币、2 得宝石，显示获得数量
    public void PlayAddSpeedAnim(int _num, int _type)
    {
        panAnims[index(curStove)].Play(ANIM_ADD_SPEED);
        // _type is 1-based into addSpeedEffs, so 1 picks index 0 and 2 picks index 1. Any other
        // value only shakes the pan.
        if (_type < 1 || _type > addSpeedEffs.Length)
        {
            return;
        }
        GameObject eff = addSpeedEffs[_type - 1];
        // Turning the effect off and then on restarts it even while it is still showing.
        eff.SetActive(false);
        eff.SetActive(true);
        UILabel numTxt = eff.GetComponentInChildren<UILabel>();
        if (numTxt != null)
        {
            numTxt.SetText("+" + _num);
        }
    }
}
