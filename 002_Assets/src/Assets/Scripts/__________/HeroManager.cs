/*
 * Keeps one process-wide, lazily created HeroManager that caches one HeroBase object per hero type
 * id. GetHeroInfo builds the matching object on the first request for an id, and later calls
 * return that same instance.
 */
using GameLogicNew.RoleLogicNew;
using System.Collections.Generic;

public class HeroManager
{
    private static readonly object lockHelper = new object();

    private IDictionary<int, HeroBase> cacheMap;
    private static HeroManager instance = null;

    private HeroManager()
    {
        cacheMap = new Dictionary<int, HeroBase>();
    }

    public static HeroManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // creating two managers.
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new HeroManager();
                    }
                }
            }
            return instance;
        }
        private set { }
    }

    /// <summary>
    /// Any id that matches none of the listed types gets a XiaoMei stored under that id, so each
    /// unknown id ends up with its own XiaoMei instance.
    /// </summary>
    public HeroBase GetHeroInfo(int _heroType)
    {
        if (cacheMap.ContainsKey(_heroType) == false)
        {
            if (_heroType == HeroType.TuTu)
            {
                cacheMap.Add(_heroType, new TUTU());
            }
            else if (_heroType == HeroType.TTFather)
            {
                cacheMap.Add(_heroType, new BHFather());
            }
            else if (_heroType == HeroType.TTMother)
            {
                cacheMap.Add(_heroType, new BHMother());
            }
            else if (_heroType == HeroType.ZhuangZhuang)
            {
                cacheMap.Add(_heroType, new ZhuangZhuang());
            }
            else if (_heroType == HeroType.ShuaZi)
            {
                cacheMap.Add(_heroType, new ShuaZi());
            }
            else
            {
                cacheMap.Add(_heroType, new XiaoMei());
            }
        }

        return cacheMap[_heroType];
    }
}
