/*
 * Central prefab lookup for road building. Inspector-assigned arrays are indexed directly, while
 * tricks, road sections, obstacles, ornaments and bends are loaded from Resources on demand.
 * Obstacle, ornament and bend lookups first turn an enum into a Resources path through
 * RoadConfigTools, whose tables are read once from two-column CSV text assets. They then keep the
 * loaded prefab in a per-type dictionary. Other code reaches the component through the static
 * m_pIns, which Awake sets, so it is usable only after this component has woken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrefabInterface : MonoBehaviour
{
    public GameObject m_EmptyObj;
    public GameObject[] m_MonsterArray;
    public GameObject[] m_OrnamentArray;
    public GameObject[] m_OrnamentHighArray;
    public GameObject[] m_OrnamentLowArray;
    public GameObject[] m_OrnamentSnowArray;
    public GameObject[] m_CoinArray;
    public GameObject[] m_AnimCoinArray;
    public GameObject[] m_EffectList;
    public GameObject[] m_BlockList;
    public GameObject[] m_StuffList;
    public GameObject[] m_SeaStuffList;
    public List<ItemDict> Items;
    public GameObject[] m_JewelArray;
    public GameObject[] m_Vista;
    public GameObject[] m_ObstacleLst;
    public GameObject[] m_RoadSideMonsterLst;
    public GameObject[] m_WeaponLst;
    public GameObject[] m_StudyItemLst;
    public GameObject[] RoadOrnamentalList;

    /// <summary>
    /// Caches of loaded prefabs keyed by enum. Each entry is filled on first request and reused
    /// afterwards, so Resources.Load runs once per key.
    /// </summary>
    private IDictionary<ObstacleType, GameObject> obstacleMap = new Dictionary<ObstacleType, GameObject>();

    private IDictionary<RoadOramentalType, RoadOrnamentalBase> ornamentMap = new Dictionary<RoadOramentalType, RoadOrnamentalBase>();

    private IDictionary<BEND_TYPE, GameObject> bendMap = new Dictionary<BEND_TYPE, GameObject>();

    private BounceTrick bounceTrickPrefab;
    private BounceTrick deBounceTrickPrefab;
    private AccelerateTrick accelerateTrickPrefab;
    private DecelerateTrick decelerateTrickPrefab;
    private MudTrp mudTrickPrefab;

    /// <summary>
    /// Each trick property loads its prefab from a fixed Resources path on first access and keeps
    /// it. A failed load leaves the field null, so the next access tries again.
    /// </summary>
    public BounceTrick BounceTrickPrefab
    {
        get
        {
            if (bounceTrickPrefab == null)
            {
                bounceTrickPrefab = Resources.Load<BounceTrick>("Prefabs/Tricks/Bounce");
            }
            return bounceTrickPrefab;
        }
    }

    public BounceTrick DeBounceTrickPrefab
    {
        get
        {
            if (deBounceTrickPrefab == null)
            {
                deBounceTrickPrefab = Resources.Load<BounceTrick>("Prefabs/Tricks/DeBounce");
            }
            return deBounceTrickPrefab;
        }
    }

    public AccelerateTrick AccelerateTrickPrefab
    {
        get
        {
            if (accelerateTrickPrefab == null)
            {
                accelerateTrickPrefab = Resources.Load<AccelerateTrick>("Prefabs/Tricks/Accelerate");
            }
            return accelerateTrickPrefab;
        }
    }

    public DecelerateTrick DecelerateTrickPrefab
    {
        get
        {
            if (decelerateTrickPrefab == null)
            {
                decelerateTrickPrefab = Resources.Load<DecelerateTrick>("Prefabs/Tricks/Decelerate");
            }
            return decelerateTrickPrefab;
        }
    }

    public MudTrp MudTrickPrefab
    {
        get
        {
            if (mudTrickPrefab == null)
            {
                mudTrickPrefab = Resources.Load<MudTrp>("Prefabs/Tricks/Mud");
            }
            return mudTrickPrefab;
        }
    }

    /// <summary>
    /// Gets the vista prefab.
    /// </summary>
    /// <returns>The vista prefab.</returns>
    /// <param name="index">Index. MaxValue:5</param>
    public GameObject GetVistaPrefab(int index)
    {
        // No bounds check here: an index outside m_Vista throws IndexOutOfRangeException.
        return m_Vista[index];
    }

    /// <summary>
    /// Gets the jewel prefab.  
    /// </summary>
    /// <returns>The jewel prefab.</returns>
    /// <param name="index">Index. MaxValue:7</param>
    public GameObject GetJewelPrefab(int index)
    {
        return m_JewelArray[index];
    }

    /// <summary>
    /// Static handle to the last PrefabInterface whose Awake ran; it stays null until then.
    /// </summary>
    public static PrefabInterface m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    public RoadSection getSceneObject(SectionType _type)
    {
        // The path is the enum's numeric value, an underscore and its name, so a member Foo with
        // value 3 loads "Prefabs/RoadSection/3_Foo". GetMultiRoadSecPrefab builds the same form
        // under "Prefabs/MultiRoad/". Neither result is cached.
        return Resources.Load<RoadSection>("Prefabs/RoadSection/" + (int)_type + "_" + _type.ToString());
    }

    public RoadSection GetMultiRoadSecPrefab(MultiRoadType _secType)
    {
        string path = string.Empty;
        path = "Prefabs/MultiRoad/" + (int)_secType + "_" + _secType.ToString();
        return Resources.Load<RoadSection>(path);
    }

    public GameObject getCoinPrefab(CoinListLevel inLevel)
    {
        // Level value n maps to slot n - 1; for example, value 2 returns m_CoinArray[1].
        return m_CoinArray[(int)inLevel - 1];
    }

    public GameObject PlayEffectOneShot(int index, Vector3 pos)
    {
        // Spawns a new copy of the chosen effect at pos with no rotation and hands that instance
        // to the caller.
        return (GameObject)Instantiate(m_EffectList[index], pos, Quaternion.identity) as GameObject;
    }

    public GameObject getRoadObstacle(ObstacleType _obstacleType)
    {
        // On the first request for a type, the path comes from ObstacleConfig, and a type absent
        // from the CSV throws KeyNotFoundException. The prefab's tag is added to
        // GameRunningInfo.ObstacleTagLst only if not already present, so the list grows only with
        // obstacle types actually requested.
        if (!obstacleMap.ContainsKey(_obstacleType))
        {
            GameObject obj = Resources.Load<GameObject>(Singleton<RoadConfigTools>.Instance.ObstacleConfig[_obstacleType]);
            obstacleMap.Add(_obstacleType, obj);
            if (!Singleton<GameRunningInfo>.Instance.Contains(obj.tag))
            {
                Singleton<GameRunningInfo>.Instance.ObstacleTagLst.Add(obj.tag);
            }
            obj = null;
        }

        return obstacleMap[_obstacleType];
    }

    /// <summary>
    /// Road-side monster indices whose prefab is swapped for a random pick among the listed
    /// indices; GetRoadSideMonster reads this table.
    /// </summary>
    static readonly Dictionary<int, int[]> randomMonsterMap = new Dictionary<int, int[]>()
    {
		//怪物出現次數為隨機的，key代表怪物的Index，對應的value對應的Monster為隨機出現
        {9, new int[]{2, 3, 7}}, //怪物 随机
		{10, new int[]{4, 6}}//怪物  随机
    };

    public GameObject getRoadBlock(BlockID id)
    {
        int idx = (int)id;
        // Out-of-range ids return null instead of throwing.
        if (idx < 0 || idx >= m_BlockList.Length) { return null; }
        return m_BlockList[idx];
    }

    public GameObject getRoadStuff(SectionType sectionType)
    {
        int index;
        int secType = (int)sectionType;
        // Section values 1–7 draw from m_StuffList, 8–13 from m_SeaStuffList, 31 gets nothing, and
        // every other value falls back to m_StuffList. For example, value 10 returns a random
        // element of m_SeaStuffList. Unity's integer Random.Range excludes the maximum, so every
        // array index can be chosen.
        if (secType >= 1 && secType <= 7)
        {
            index = Random.Range(0, m_StuffList.Length);
            return m_StuffList[index];
        }
        else if (secType >= 8 && secType <= 13)
        {
            index = Random.Range(0, m_SeaStuffList.Length);
            return m_SeaStuffList[index];
        }
        else if (secType == 31)
        {
            return null;
        }
        else
        {
            index = Random.Range(0, m_StuffList.Length);
            return m_StuffList[index];
        }
    }

    public GameObject GetItem(SceneItemType type)
    {
        // Linear search of the inspector list: the first entry with a matching type wins, and null
        // is returned when none matches.
        foreach (ItemDict w in Items)
        {
            if (w.SceneItemType == type)
            {
                return w.SceneItemPrefab;
            }
        }
        return null;
    }

    public GameObject GetStudyItem(int index)
    {
        return m_StudyItemLst[index];
    }

    /// <summary>
    /// Gets the road side monster.
    /// </summary>
    /// <returns>The road side monster.</returns>
    /// <param name="index">Index. 0:Rock; 1:GreenRock; 2:Chicken; 3:Panda; 4:Rabbit; 5:Rocket; 6:Butterfly; 7:Clown;</param>
    public GameObject GetRoadSideMonster(int index)
    {
        // Keys in randomMonsterMap are replaced by a uniform pick from their value array. Index 9
        // returns slot 2, 3 or 7, index 10 returns slot 4 or 6, and any other index is used
        // directly.
        if (randomMonsterMap.ContainsKey(index))
        {
            int[] monsters = randomMonsterMap.GetValueByKey(index, null);
            System.Random ra = new System.Random();
            int randomIndex = monsters[ra.Next(monsters.Length)];
            return m_RoadSideMonsterLst[randomIndex];
        }
        else
        {
            return m_RoadSideMonsterLst[index];
        }
    }

    public GameObject getWeapon(WeaponType _roleWeaponType)
    {
        // WeaponType value n maps to slot n - 1, and values past the end of m_WeaponLst return
        // null.
        int index = (int)_roleWeaponType - 1;
        if (index >= m_WeaponLst.Length)
        {
            return null;
        }

        return m_WeaponLst[index];
    }

    public RoadOrnamentalBase GetRoadOrnamentalPrefab(RoadOramentalType roadOramentalType)
    {
        // Same lazy load-and-cache as getRoadObstacle, but the path comes from OrnamentConfig and
        // the RoadOrnamentalBase component is loaded instead of a GameObject.
        if (!ornamentMap.ContainsKey(roadOramentalType))
        {
            RoadOrnamentalBase obj = Resources.Load<RoadOrnamentalBase>(Singleton<RoadConfigTools>.Instance.OrnamentConfig[roadOramentalType]);
            ornamentMap.Add(roadOramentalType, obj);
            return obj;
        }
        return ornamentMap[roadOramentalType];
    }

    public GameObject GetBendRoadSecPrefab(BEND_TYPE _bendType)
    {
        // Lazy load-and-cache keyed by bend type, with the path taken from BendConfig.
        if (!bendMap.ContainsKey(_bendType))
        {
            GameObject obj = Resources.Load<GameObject>(Singleton<RoadConfigTools>.Instance.BendConfig[_bendType]);
            bendMap.Add(_bendType, obj);
            obj = null;
        }
        return bendMap[_bendType];
    }
}

/// <summary>
/// Inspector pairing of a scene item type with its prefab, searched in order by GetItem.
/// </summary>
[System.Serializable]
public class ItemDict
{
    public SceneItemType SceneItemType;
    public GameObject SceneItemPrefab;
}

/// <summary>
/// Holds enum-to-Resources-path tables read from CSV text assets. The private constructor blocks
/// construction outside the class; this code reaches the instance through
/// Singleton&lt;RoadConfigTools&gt;.Instance.
/// </summary>
public class RoadConfigTools
{
    private RoadConfigTools() { }

    private IDictionary<RoadOramentalType, string> ornamentConfig = null;

    public IDictionary<RoadOramentalType, string> OrnamentConfig
    {
        get
        {
            // Each table is parsed on first access and kept for the life of the object;
            // ObstacleConfig and BendConfig follow the same pattern.
            if (ornamentConfig == null)
            {
                ornamentConfig = LoadConfigInfo<RoadOramentalType>("CSV/OrnamentPath");
            }

            return ornamentConfig;
        }
    }

    private IDictionary<ObstacleType, string> obstacleConfig = null;

    public IDictionary<ObstacleType, string> ObstacleConfig
    {
        get
        {
            if (obstacleConfig == null)
            {
                obstacleConfig = LoadConfigInfo<ObstacleType>("CSV/ObstaclePath");
            }

            return obstacleConfig;
        }
    }

    private IDictionary<BEND_TYPE, string> bendConfig = null;
    public IDictionary<BEND_TYPE, string> BendConfig
    {
        get
        {
            if (bendConfig == null)
            {
                bendConfig = LoadConfigInfo<BEND_TYPE>("CSV/BendPath");
            }
            return bendConfig;
        }
    }

    /// <summary>
    /// Each usable line is "name,path": the first field becomes T through Convert2EnumType and the
    /// second is kept unchanged. For example, "A,Prefabs/Obs/A" maps the enum converted from "A" to
    /// "Prefabs/Obs/A".
    /// </summary>
    public IDictionary<T, string> LoadConfigInfo<T>(string _path) where T : struct
    {
        IDictionary<T, string> dict = new Dictionary<T, string>();

        TextAsset text = Resources.Load<TextAsset>(_path);
        // Splitting on both '\r' and '\n' turns each CRLF into an extra empty entry, which the
        // IsNullOrEmpty check skips.
        string[] strLiArr = text.text.Split(new char[] { '\r', '\n' });

        for (int i = 0; i < strLiArr.Length; i++)
        {
            if (string.IsNullOrEmpty(strLiArr[i]))
            {
                continue;
            }

            string[] strArr = strLiArr[i].Split(new char[] { ',' });
            // Lines with other than two fields, such as a three-column header or a path containing
            // a comma, are skipped silently.
            if (strArr.Length != 2)
            {
                continue;
            }

            // Dictionary.Add throws ArgumentException if two lines convert to the same enum value.
            dict.Add(strArr[0].Convert2EnumType<T>(), strArr[1]);
        }

        // Only the parsed strings are kept, so the text asset is released as soon as parsing ends.
        Resources.UnloadAsset(text);

        return dict;
    }
}
