/*
 * Shows a boss HP bar, using the parent of HPSprite as the bar's root. Start hides it. ShowHP
 * either sets the value and a capped scale or hides the bar when the value is 0. SetHPPos maps a
 * world point into UI space.
 */
using UnityEngine;

public class ChestMonsterViewLogic : MonoBehaviour
{
    public static ChestMonsterViewLogic m_pIns = null;

    private const float MAX_SCALE_BOSS_UI = 2.5f;

    public UISprite HPSprite;

    /// <summary>
    /// In the shown code this is only ever cleared, by reset and ResetPeriod1Flag.
    /// </summary>
    private bool period1Flag = false;

    private void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        reset();
    }

    private void reset()
    {
        init();
        ResetPeriod1Flag();
    }

    public void ResetPeriod1Flag()
    {
        period1Flag = false;
    }

    private void init()
    {
        HideHP();
    }

    public void HideHP()
    {
        HPSprite.transform.parent.gameObject.SetActive(false);
    }

    public void SetHPPos(Vector3 _pos)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_pos);//怪物世界坐标转换成屏幕坐标
        // Depth is dropped so the screen point unprojects at zero distance from the UI camera.
        screenPos.z = 0;
        Vector3 UIPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);//屏幕坐标转换成UI界面坐标
        HPSprite.transform.parent.position = UIPos;
    }

    public void ShowHP(float _value, float _scale)
    {
        if (_value != 0)
        {
            if (!HPSprite.transform.parent.gameObject.activeSelf)
                HPSprite.transform.parent.gameObject.SetActive(true);

            HPSprite.SetValue(_value);

            // A requested scale of 3.0 becomes 2.5; smaller scales pass through unchanged.
            if (_scale >= MAX_SCALE_BOSS_UI)
                _scale = MAX_SCALE_BOSS_UI;

            HPSprite.transform.parent.localScale = new Vector3(_scale, _scale, _scale);
        }
        else
        {
            // A value of exactly 0 hides the bar instead of drawing it empty.
            HideHP();
        }
    }
}
