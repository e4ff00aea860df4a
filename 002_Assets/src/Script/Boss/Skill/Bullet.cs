/*
 * Moves a boss bullet along negative z at its parameter speed on every unpaused frame. The bullet
 * is destroyed once it is ten units behind the player.
 */
using UnityEngine;

// Boss发射的子弹：沿-z方向飞向主角，落到主角身后一定距离后销毁；撞到主角时由RoleControl按Data.Strength扣血并销毁
public class Bullet : MonoBehaviour
{
    private const float DESTROY_BEHIND_DIS = 10f;

    public SkillBehaviorBulletParam Data;

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        // Speed is in units per second, scaled by the frame time.
        transform.position += new Vector3(0f, 0f, -Data.Speed * Time.deltaTime);
        if (transform.position.z < RoleControl.m_pIns.transform.position.z - DESTROY_BEHIND_DIS)
        {
            DestroyBullet(0f);
        }
    }

    public void DestroyBullet(float _delay)
    {
        Destroy(gameObject, _delay);
    }
}
