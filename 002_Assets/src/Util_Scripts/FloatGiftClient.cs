/*
 * Shows or hides the parent of a floating gift button. When shown, the button's click opens a gift
 * offer drawn from a single lazily created FloatGiftLogic, so that object's pruned pool carries
 * over between calls.
 */
using UnityEngine;
using StrAction = MyDebug.DebugStrEvent;
using LitJson;

public class FloatGiftClient
{
    protected FloatGiftLogic _floatGoftLogic = null;
    FloatGiftClient() {

    }
    protected FloatGiftLogic floatGoftLogic
    {
        get
        {
            if (null == _floatGoftLogic) {
                _floatGoftLogic = new FloatGiftLogic();
            }
            return _floatGoftLogic;
        }
    }

    public void RefreshShow(NGUIButton _floatGiftBtn, bool _enableShowFloatGift) {
        if (_enableShowFloatGift) {
            FLOAT_GIFT_TYPE type = floatGoftLogic.RefreshFloatGift();
            _floatGiftBtn.transform.parent.gameObject.SetActive(true);
            // EventDelegate.Set replaces any earlier click handlers, so repeated refreshes leave
            // one handler. Clicks during a tutorial are ignored.
            EventDelegate.Set(_floatGiftBtn.onClick, delegate {
                if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
                    return;
                }
                //显示具体的内容类型
                floatGoftLogic.Invoke_FloatGift(floatGoftLogic.RefreshFloatGift(), delegate {
                    _floatGiftBtn.transform.parent.gameObject.SetActive(false);
                });
            });
        }
        else {
            _floatGiftBtn.transform.parent.gameObject.SetActive(false);
        }
    }

}
