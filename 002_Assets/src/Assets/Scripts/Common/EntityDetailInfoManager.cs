/*
 * Parses a season ID and per-entity stock rows from server JSON, then pairs each entity type with
 * its matching record from the CSV entity config, caching the combined EntityDetailData per type.
 * Init has to run first, or the lookups see an empty row list. The current season and three
 * per-slot exchange flags are saved through LocalInfoLogic, and a new season ID wipes those flags.
 * Init clears the lookup cache, so later lookups rebuild from the newest rows.
 */
using System.Collections.Generic;
using LitJson;

public struct EntityData
{
    public EntityData(string _index, string _entityType, string _leftCount, string _configCount, string _needCount)
    {
        // Assigning the whole struct first lets the constructor call the auto-property setters,
        // which C# otherwise rejects until every field is assigned.
        this = new EntityData();

        // Each argument must be an integer string, because int.Parse throws on anything else and
        // one bad field aborts the whole row.
        Index = int.Parse(_index);
        EntityType = (ChipType)int.Parse(_entityType);
        LeftCount = int.Parse(_leftCount);
        ExchangeNeedCount = int.Parse(_needCount);
        ConfigCount = int.Parse(_configCount);
    }

    public int Index { get; private set; }

    public ChipType EntityType { get; private set; }

    public int LeftCount { get; private set; }

    public int ConfigCount { get; private set; }

    public int ExchangeNeedCount { get; private set; }
}

/// <summary>
/// Holds one config record and one server row; a half stays unset when the lookup that fills it
/// finds no match.
/// </summary>
public class EntityDetailData
{
    public EntityData CurEntityData;
    public EntityConfig CurEntityConfig;

    public EntityDetailData()
    {
    }

    public void Init(EntityData _data)
    {
        CurEntityData = _data;
    }

    public void Init(EntityConfig _config)
    {
        CurEntityConfig = _config;
    }
}

public class EntityDetailInfoManager
{
    private int curSeasonID;

    private EntityDetailInfoManager()
    {
        // The saved season and flags are loaded here, so claimed state survives restarts until a
        // different season arrives.
        curSeasonID = LocalInfoLogic.m_pIns.GetInt("CurEntitySeasonId", 0);
        EntityExchangeStateArr = new bool[3];
        for (int i = 0; i < EntityExchangeStateArr.Length; i++)
        {
            EntityExchangeStateArr[i] = LocalInfoLogic.m_pIns.GetBool("EntityExchangeState" + i, false);
        }
    }

    public int CurSeasonID
    {
        get { return curSeasonID; }
        private set
        {
            // Only a real change resets state. With 3 saved and the server sending 4, the new ID
            // is saved and all three flag keys are deleted and cleared; resending 3 keeps the
            // flags.
            if (curSeasonID != value)
            {
                curSeasonID = value;
                LocalInfoLogic.m_pIns.SetInt("CurEntitySeasonId", curSeasonID);

                for (int i = 0; i < EntityExchangeStateArr.Length; i++)
                {
                    LocalInfoLogic.m_pIns.DeleteKey("EntityExchangeState" + i);
                    EntityExchangeStateArr[i] = false;
                }
            }
        }
    }

    /// <summary>
    /// One flag per exchange slot, indexed by EntityData.Index minus one, so only Index values 1 to
    /// 3 map onto it.
    /// </summary>
    public bool[] EntityExchangeStateArr { get; private set; }

    public void SetExchangeState(int _index, bool _state)
    {
        if (EntityExchangeStateArr[_index] != _state)
        {
            EntityExchangeStateArr[_index] = _state;
            LocalInfoLogic.m_pIns.SetBool("EntityExchangeState" + _index, _state);
        }
    }

    private IList<EntityData> _entityDataLst;

    private IList<EntityData> entityDataLst
    {
        get
        {
            if (_entityDataLst == null)
            {
                _entityDataLst = new List<EntityData>();
            }
            return _entityDataLst;
        }
    }

    public void Init(JsonData _jsonData)
    {
        // A missing season key or a season of -1 leaves the season, rows and cache exactly as they
        // were.
        if (!_jsonData.ContainsKey("ENTITY_SEASON") || int.Parse(_jsonData["ENTITY_SEASON"].ToString()) == -1)
        {
            return;
        }

        CurSeasonID = int.Parse(_jsonData["ENTITY_SEASON"].ToString());

        JsonData _itemLst = _jsonData["ENTITY_DATA"];
        // Rows and cached pairings from the previous payload are dropped so that lookups cannot
        // mix old and new data.
        entityDataLst.Clear();
        if (entityDetailDataMap != null)
        {
            this.entityDetailDataMap.Clear();
        }
        for (int i = 0; i < _itemLst.Count; i++)
        {
            JsonData _item = _itemLst[i];
            // Rows keep their payload order, which GetEntityInfo(int) relies on.
            entityDataLst.Add(new EntityData(_item["INDEX"].ToString(), _item["ENTITY_TYPE"].ToString(), _item["LEFT_COUNT"].ToString(), _item["CONFIG_COUNT"].ToString(), _item["NEED_COUNT"].ToString()));
        }
    }

    private IList<EntityConfig> _entityConfigLst;

    private IList<EntityConfig> entityConfigLst
    {
        get
        {
            if (_entityConfigLst == null)
            {
                // The CSV is loaded on the first lookup and then reused; Init does not reload it.
                _entityConfigLst = CSVTools.LoadAndAnalyse<EntityConfig>("CSV/EntityConfig");
            }
            return _entityConfigLst;
        }
    }

    private IDictionary<ChipType, EntityDetailData> entityDetailDataMap;

    /// <summary>
    /// Takes the first config record and the first row with this type; a type with no match still
    /// gets a cached result with the missing half unset.
    /// </summary>
    public EntityDetailData GetEntityInfo(ChipType _entityType)
    {
        if (entityDetailDataMap == null)
        {
            entityDetailDataMap = new Dictionary<ChipType, EntityDetailData>();
        }
        if (entityDetailDataMap.ContainsKey(_entityType))
        {
            return entityDetailDataMap[_entityType];
        }

        EntityDetailData _result = new EntityDetailData();
        for (int i = 0; i < entityConfigLst.Count; i++)
        {
            if (entityConfigLst[i].EntityType == _entityType)
            {
                _result.Init(entityConfigLst[i]);
                break;
            }
        }
        for (int i = 0; i < entityDataLst.Count; i++)
        {
            if (entityDataLst[i].EntityType == _entityType)
            {
                _result.Init(entityDataLst[i]);
                break;
            }
        }

        entityDetailDataMap.Add(_entityType, _result);
        return _result;
    }

    public EntityDetailData GetEntityInfo(int _index)
    {
        // _index is a position in the row list, not EntityData.Index; a position at or past the
        // end returns null.
        if (entityDataLst.Count <= _index)
        {
            return null;
        }

        if (entityDetailDataMap == null)
        {
            entityDetailDataMap = new Dictionary<ChipType, EntityDetailData>();
        }

        ChipType _entityType = entityDataLst[_index].EntityType;

        // The cache is keyed by type, so if two rows share a type, whichever position is asked for
        // first supplies the pairing both positions get.
        if (entityDetailDataMap.ContainsKey(_entityType))
        {
            return entityDetailDataMap[_entityType];
        }

        EntityDetailData _result = new EntityDetailData();
        for (int i = 0; i < entityConfigLst.Count; i++)
        {
            if (entityConfigLst[i].EntityType == _entityType)
            {
                _result.Init(entityConfigLst[i]);
                break;
            }
        }
        // The row comes straight from the requested position, not from a search by type.
        _result.Init(entityDataLst[_index]);

        entityDetailDataMap.Add(_entityType, _result);
        
        return _result;
    }
}
