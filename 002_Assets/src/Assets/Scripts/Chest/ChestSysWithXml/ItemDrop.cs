/*
 * Spins a dropped item while it is visible and picks it up when the player comes near: sound and a
 * coin effect play, then the item is destroyed. In Sorb state the item is reparented to the player
 * and pulled toward a point above the player's origin. Pickup range depends on whether the role is
 * in titan mode. The visibility callbacks gate all of this, and a sorbed item that leaves view is
 * destroyed.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    private const float ITEM_PICK_DIS_TITAN = 0.7f;
    private const float ITEM_PICK_WIDTH_TITAN = 0.8f;
    private const float ITEM_PICK_DIS_SORB = 2f;
    private const float ITEM_PICK_DIS = 1f;

    /// <summary>
    /// 180 degrees per second.
    /// </summary>
    private float rotateSpeed = 80 * 2.25f;//物品旋转速度
    private Quaternion baseRotate = Quaternion.identity;
    private float angleY = 0;
    private GameObject player;

    private DropItemState state = DropItemState.Item_Wait;
    private bool activeState = false;
    /// <summary>
    /// Set only when the item has been attached to the player, so only sorbed items are destroyed
    /// on leaving view.
    /// </summary>
    private bool needRecycleState = false;

    // Use this for initialization
    void Start()
    {
        baseRotate = transform.localRotation;
        // The player is cached here, and conditionY and the pickup checks read it.
        player = RoleControl.m_pIns.gameObject;
    }

    public void SetState(DropItemState _state)
    {
        state = _state;

        // The item is attached only if it is less than 10 units below the player.
        if (state == DropItemState.Item_Sorb && conditionY())
        {
            gameObject.transform.parent = player.transform;
            needRecycleState = true;
        }
    }

    void LateUpdate()
    {
        if (!activeState)
            return;

        // The angle accumulates and is applied on top of the rotation captured in Start.
        float delayAngle = rotateSpeed * Time.deltaTime;
        angleY += delayAngle;
        Quaternion r = Quaternion.AngleAxis(angleY, Vector3.up);
        transform.localRotation = r * baseRotate;

        // If the item is 10 or more units below the player, it neither moves nor can be picked up.
        if (!conditionY())
            return;

        if (state == DropItemState.Item_Sorb)
        {
            Vector3 src = transform.localPosition;
            //改成以自己为原点的相对坐标
            Vector3 des = Vector3.up;
            // Since the item is a child of the player, Vector3.up is one unit above the player's
            // pivot; each frame the item steps a fixed speed along the direction to that point.
            Vector3 delta = des - src;
            Vector3 dir = delta.normalized;
            Vector3 pos = transform.localPosition;
            pos = pos + dir * Time.deltaTime * Common.CHEST_COIN_SORB_SPEED;
            transform.localPosition = pos;
        }

        if (player != null)
        {
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                // In titan mode pickup uses separate bands, |dz| < 0.7 and |dx| < 0.8, and ignores
                // height.
                if (Mathf.Abs(player.transform.position.z - transform.position.z) < ITEM_PICK_DIS_TITAN)
                {
                    if (Mathf.Abs(player.transform.position.x - transform.position.x) < ITEM_PICK_WIDTH_TITAN)
                    {
                        pick();//泰坦状态下检测横向和前后距离来自动获取物品
                    }
                }
            }
            else
            {
                // Otherwise the range is a sphere around a point half a unit above the player:
                // radius 2 when sorbed, 1 otherwise.
                float pickDis = (state == DropItemState.Item_Sorb) ? ITEM_PICK_DIS_SORB : ITEM_PICK_DIS;
                if (Vector3.Distance(player.transform.position + Vector3.up * 0.5f, transform.position) < pickDis)
                {
                    pick();
                }
            }
        }
    }

    private void pick()
    {
        // 播放捡金块的音效
        if (!RoleControl.m_pIns.m_bDead)
        {
            SoundController.m_pIns.PlaySoundByName("Coins", false);
            // The effect follows the player one unit up and is handed back for recycling after 0.2
            // seconds.
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_COIN, transform.position, Quaternion.identity, false);
            if (effect != null)
            {
                effect.transform.parent = player.transform;
                effect.transform.localPosition = new Vector3(0, 1f, 0);
                EffectFactory.m_pInstance.RecycleEffectObj(effect, 0.2f);
            }
        }
        // The item is destroyed even when the role is dead; it just skips the sound and effect.
        Destroy(gameObject);
    }

    public void SetAngle(float _angle)
    {
        // 370 becomes 10. C# % keeps the sign, so -30 stays -30.
        angleY = _angle % 360;
    }

    private bool conditionY()
    {
        return player.transform.position.y - gameObject.transform.position.y < 10;
    }

    /// <summary>
    /// Leaving view stops the spin and the pickup checks until the item becomes visible again.
    /// </summary>
    private void OnBecameInvisible()
    {
        activeState = false;

        if (needRecycleState)
        {
            needRecycleState = false;
            Destroy(gameObject);
        }
    }

    private void OnBecameVisible()
    {
        activeState = true;
    }
}
