/*
 * Gives a destructible object such as a bomb or missile its own hit points. Awake binds the
 * ShowSlider health bar, then seeds HP from LevelBossManager. BeHit lowers HP and either explodes
 * the object, playing an effect and a sound and destroying it, or plays a hit effect and makes the
 * bar visible again.
 */
using UnityEngine;

/// <summary>
/// can be attacked object, like bomb, trap and so on
/// </summary>
public class CanBeAttacked : MonoBehaviour
{
    [SerializeField]
    private ShowSlider showSlider;

    /// <summary>
    /// Fixed at 1 and exposed read-only through HurtValue.
    /// </summary>
    private int hurtValue = 1;

    public EFFECT_TYPE BombExplodeEffect = EFFECT_TYPE.EFFECT_BOMB_EXPLODE;
    public EFFECT_TYPE BombBeHitEffect = EFFECT_TYPE.EFFECT_BOMB_BEHIT;
    public AudioClip ExplodeClip;

    private int hpValue;

    /// <summary>
    /// 当前血量（受到攻击后LevelBossManager里保存值会改变，所以该值放在这里）
    /// </summary>
    public int HPValue {
        get {
            return hpValue;
        }
        private set {
            hpValue = value;
        }
    }

    /// <summary>
    /// 攻击伤害值
    /// </summary>
    public int HurtValue {
        get {
            return hurtValue;
        }
    }

    private void Awake()
    {
        showSlider.Init(this);
        init();
    }

    /// <summary>
    /// HP is picked by name prefix. "Bomb" uses the current bomb HP and "Bullet" uses the missile
    /// HP; any other name leaves HP at 0.
    /// </summary>
    private void init()
    {
        if (gameObject.name.StartsWith("Bomb"))
            HPValue = LevelBossManager.Instance.CurBombHP;
        else if (gameObject.name.StartsWith("Bullet"))
            HPValue = LevelBossManager.Instance.CurMissileHP;
    }

    /// <summary>
    /// With the default hit value of 0, the object survives unless its HP is already 0 or less.
    /// </summary>
    public void BeHit(int _hitValue = 0, GameObject _weapon = null)
    {
        HPValue -= _hitValue;
        if (HPValue <= 0)
        {
            GameObject exEffect = EffectFactory.m_pInstance.CreateEffect(BombExplodeEffect, transform.position, Quaternion.identity, false);
            // A null weapon also triggers the role texture switch.
            if (_weapon == null) {
                exEffect.transform.position = transform.position;
                SwitchRoleTextureLogic.m_pIns.SwitchTexture();
            }
            else {
                exEffect.transform.position = transform.position;
            }
            Destroy(exEffect, 1f);
            SoundController.m_pIns.PlaySound(ExplodeClip, false);
            Destroy(gameObject);
        }
        else
        {
            GameObject hitEffect = EffectFactory.m_pInstance.CreateEffect(BombBeHitEffect, transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.identity, false);
            Destroy(hitEffect, 1f);
            showSlider.ResetTime();
        }
    }

    /// <summary>
    /// ShowSlider applies this as its own localScale in Start. For bombs the size is divided by the
    /// bomb's scale, so a localScale.x of 2 gives an x of 0.006.
    /// </summary>
    public Vector3 HPScale {
        get {
            if (gameObject.name.StartsWith("Bomb"))
                return new Vector3(0.012f/ transform.localScale.x, 0.0023f/ transform.localScale.y, 1f);
            else
                return new Vector3(0.02f, 0.004f, 0.9f);
        }
    }
}
