/*
 * Gives one shared set of name strings for cars, the player, roads, weapons, trick items and
 * others through a lazily created singleton. The strings are instance fields, so callers read them
 * through CommonStr.Instance.
 */
using UnityEngine;

public class CommonStr
{
    public string FlowerCarStr = "FlowerCar";

    public string CarStr = "Car";

    public string BridgeStr = "Bridge";

    public string DeathStr = "Death";

    public string RivalStr = "Rival";

    public string PlayerStr = "Player";

    public string WeaponStr = "Weapon";

    public string BossWeaponStr = "BossWeapon";

    public string BounceTrickStr = "BounceTrick"; //弹跳道具

    public string DeBounceTrickStr = "DeBounceTrick"; //废除弹跳道具

    public string AccelerateTrickStr = "AccelerateTrick"; //增加属性加速道具

    public string DecelerateTrickStr = "DecelerateTrick"; //较速道具

    public string MudTrickStr = "MudTrick"; //泥巴（减速）道具

    public string SlowActionStr = "SlowAction";

    public string Monster = "ChestMonster";

    public string CameraRoot = "CameraRoot";

    public string Road = "Road";

    /// <summary>
    /// Holds the text "CEmpty", not an empty string.
    /// </summary>
    public string Empty = "CEmpty";

    public string str_Cooking = "Cooking";
    public string str_Idle = "Idle";

    #region 单例
    /// <summary>
    /// Uses double-checked locking. After creation, the outer null test skips the lock. The inner
    /// test stops two threads that both passed the outer test from building two instances.
    /// </summary>
    private static readonly object lockHelper = new object();

    private static CommonStr instance = null;

    private CommonStr() { }

    public static CommonStr Instance
    {
        get
        {
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new CommonStr();
                    }
                }
            }
            return instance;
        }

        // The setter is private and empty, so assigning Instance inside the class has no effect.
        private set { }
    }
    #endregion
}
