/*
 * Fires a skill's bullets one at a time. Trigger takes the bullet parameters and plays the skill
 * animation. Update fires whenever the timer passes the next fire time. fire spawns the named
 * prefab near the boss and gives it the shared parameters.
 */
using UnityEngine;

// 子弹技能：按间隔向主角方向发射若干子弹(Resources "Prefabs/LevelBoss/Bullet/<名字>")，发完结束
public class SkillBehaviorBullet : SkillBehaviorBase
{
    private SkillBehaviorBulletParam _bulletParam;
    private int _firedCount;
    private float _nextFireTime;

    public override void Trigger(string param = null)
    {
        base.Trigger(param);
        _bulletParam = _skillBehaviorParam as SkillBehaviorBulletParam;
        _skillCtrl.Character.AnimaCtrl.PlaySkill(_data.SkillAnimClip);
        _firedCount = 0;
        _nextFireTime = 0f;
    }

    public override void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        // Paused frames return before this, so the skill timer stops while the game is paused.
        base.Update();
        // The next fire time starts at 0, so the first shot goes out on the first unpaused frame.
        // With Count 3 and Interval 0.5, shots come at about 0, 0.5 and 1.0 seconds, and End runs
        // right after the third.
        if (_timing >= _nextFireTime && _firedCount < _bulletParam.Count)
        {
            fire();
            _firedCount++;
            _nextFireTime = _timing + _bulletParam.Interval;
            if (_firedCount >= _bulletParam.Count)
            {
                End();
            }
        }
    }

    private void fire()
    {
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Prefabs/LevelBoss/Bullet/" + _bulletParam.BulletName));
        obj.name = "Bullet" + _bulletParam.BulletName;
        // Spawns one unit up and one unit toward negative z from the boss position.
        obj.transform.position = _skillCtrl.Character.Position + new Vector3(0f, 1f, -1f);
        Bullet bullet = obj.GetComponent<Bullet>();
        if (bullet == null)
        {
            bullet = obj.AddComponent<Bullet>();
        }
        bullet.Data = _bulletParam;
    }
}
