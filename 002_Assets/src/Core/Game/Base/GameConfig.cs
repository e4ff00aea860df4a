/*
 * Adds a language setting, stored as the enum name under "LanguageType", and a lazily built map of
 * SceneConfig rows grouped by road shape type. The parameterless constructor restores music and
 * sound from their stored ints, defaulting to on, and always starts with the tutorial off.
 */
using LitJson;
using System;
using System.Collections.Generic;

public class GameConfig : SimpleGameConfigBase
{
    private LANGUAGE_TYPE languageType;

    private Dictionary<RoadShapeType, List<SceneConfig>> sceneSkyDataMap;

    public System.Action<LANGUAGE_TYPE> OnLanguageTypeChange = delegate {};

    public GameConfig(LANGUAGE_TYPE _languageType = LANGUAGE_TYPE.CHINESE, bool _musicState = false, bool _soundState = false, bool _tutorialState = false) : base(_musicState, _soundState, _tutorialState)
    {
        // A language equal to the field's default enum value raises no event and stores nothing.
        this.LanguageType = _languageType;
    }

    /// <summary>
    /// With nothing stored, GetInt returns 1, so music is true; the base setter flips it from
    /// false, raises the event and writes 1 back. The language keeps its field default here.
    /// </summary>
    public GameConfig() : base(LocalInfoLogic.m_pIns.GetInt("MusicState", 1) == 1, LocalInfoLogic.m_pIns.GetInt("SoundState", 1) == 1, false)
    {
    }

    public LANGUAGE_TYPE LanguageType
    {
        get
        {
            return this.languageType;
        }
        private set
        {
            if (this.languageType != value)
            {
                this.languageType = value;
                this.OnLanguageTypeChange(value);
                // The language is stored as the enum member's name, not its number.
                LocalInfoLogic.m_pIns.SetString("LanguageType", value.ToString());
            }
        }
    }

    public void SetLanguageType(LANGUAGE_TYPE _lenguageType)
    {
        this.LanguageType = _lenguageType;
    }

    public Dictionary<RoadShapeType, List<SceneConfig>> SceneSkyDataMap
    {
        get
        {
            // The map is built on first access from the CSV resource, and later reads return the
            // same dictionary. Rows of types A, B, A become A with rows one and three and B with
            // row two, in file order.
            if (this.sceneSkyDataMap == null)
            {
                this.sceneSkyDataMap = new Dictionary<RoadShapeType, List<SceneConfig>>();
                IList<SceneConfig> list = CSVTools.LoadAndAnalyse<SceneConfig>("CSV/SceneConfig");
                for (int i = 0; i < list.Count; i++)
                {
                    if (!this.sceneSkyDataMap.ContainsKey(list[i].SceneType))
                    {
                        this.sceneSkyDataMap.Add(list[i].SceneType, new List<SceneConfig>
                        {
                            list[i]
                        });
                    }
                    else
                    {
                        this.sceneSkyDataMap[list[i].SceneType].Add(list[i]);
                    }
                }
            }
            return this.sceneSkyDataMap;
        }
    }
}
