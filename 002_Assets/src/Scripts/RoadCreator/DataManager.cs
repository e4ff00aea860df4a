/*
 * Loads table data from text resources on first use and caches it in static fields. The road index
 * and per-road detail sheets go through readCsv, which matches header names to properties marked
 * CsvColumn by reflection. Boss config and skill rows are keyed by Id, and boss AI rows are
 * filtered by AI id on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// 表格数据：跑道索引（CSV/RoadIndex）、每条跑道的详情（CSV/RoadDetail/<跑道ID>），
// 关卡 Boss 的配置、技能与 AI（CSV/LevelBossConfig、LevelBossSkillConfig、LevelBossAIConfig）
public static class DataManager
{
	public class Sheet<T>
	{
		public List<T> Objects;
	}

	private static Sheet<RoadIndexData> roadIndexs;
	public static Sheet<RoadIndexData> RoadIndexs
	{
		get
		{
			if (roadIndexs == null)
				roadIndexs = new Sheet<RoadIndexData> { Objects = readCsv<RoadIndexData>("CSV/RoadIndex") };
			return roadIndexs;
		}
	}

	/// <summary>
	/// Road details are cached per road ID, so each detail file is read only once.
	/// </summary>
	private static readonly Dictionary<int, List<SingleRoadIndex>> roadDetailMap = new Dictionary<int, List<SingleRoadIndex>>();

	public static void CacheSingleRoadIndex(int _roadId)
	{
		if (!roadDetailMap.ContainsKey(_roadId))
			roadDetailMap.Add(_roadId, readCsv<SingleRoadIndex>("CSV/RoadDetail/" + _roadId));
	}

	public static List<SingleRoadIndex> SingleRoadIndex(int _roadId)
	{
		CacheSingleRoadIndex(_roadId);
		return roadDetailMap[_roadId];
	}

	private static Dictionary<int, LevelBossConfig> levelBossDatas;
	public static Dictionary<int, LevelBossConfig> LevelBossDatas
	{
		get
		{
			if (levelBossDatas == null)
			{
				levelBossDatas = new Dictionary<int, LevelBossConfig>();
				foreach (LevelBossConfig config in CSVTools.LoadAndAnalyse<LevelBossConfig>("CSV/LevelBossConfig"))
					levelBossDatas[config.Id] = config;
			}
			return levelBossDatas;
		}
	}

	private static Dictionary<int, LevelBossSkillConfig> levelBossSkillDatas;
	public static Dictionary<int, LevelBossSkillConfig> LevelBossSkillDatas
	{
		get
		{
			if (levelBossSkillDatas == null)
			{
				levelBossSkillDatas = new Dictionary<int, LevelBossSkillConfig>();
				foreach (LevelBossSkillConfig config in CSVTools.LoadAndAnalyse<LevelBossSkillConfig>("CSV/LevelBossSkillConfig"))
					levelBossSkillDatas[config.Id] = config;
			}
			return levelBossSkillDatas;
		}
	}

	private static IList<LevelBossAIConfig> levelBossAIDatas;

	// 某个 AI 编号的全部触发条目
	public static List<LevelBossAIConfig> GetLevelBossAIList(int _aiId)
	{
		if (levelBossAIDatas == null)
			levelBossAIDatas = CSVTools.LoadAndAnalyse<LevelBossAIConfig>("CSV/LevelBossAIConfig");
		// A new list is built on every call by scanning all AI rows.
		List<LevelBossAIConfig> lst = new List<LevelBossAIConfig>();
		foreach (LevelBossAIConfig config in levelBossAIDatas)
			if (config.AIId == _aiId)
				lst.Add(config);
		return lst;
	}

	// 首行为列名，对应类型中标了 [CsvColumn] 的同名属性；最后一列取到行尾（可含逗号）
	private static List<T> readCsv<T>(string _path) where T : new()
	{
		TextAsset textAsset = Resources.Load<TextAsset>(_path);
		string[] lines = textAsset.text.Split('\n');
		string[] names = lines[0].TrimEnd('\r').Split(',');
		PropertyInfo[] props = new PropertyInfo[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			PropertyInfo prop = typeof(T).GetProperty(names[i].Trim());
			// Header names are trimmed. A column with no matching property, or whose property
			// lacks the attribute, gets a null slot, and its values are ignored.
			props[i] = prop != null && Attribute.IsDefined(prop, typeof(CsvColumnAttribute)) ? prop : null;
		}
		List<T> lst = new List<T>();
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0)
				continue;
			// The split count equals the header width, so with three columns "1,2,a,b" yields "1",
			// "2" and "a,b". A short row leaves the later properties at their defaults.
			string[] values = line.Split(new char[] { ',' }, names.Length);
			T item = new T();
			for (int j = 0; j < values.Length; j++)
			{
				// Empty cells are skipped and keep the property's default value.
				if (props[j] == null || values[j].Length == 0)
					continue;
				Type type = props[j].PropertyType;
				// Enums are parsed by member name and other types are converted with the invariant
				// culture. A value that fails either way throws and stops the whole load.
				props[j].SetValue(item, type.IsEnum ? Enum.Parse(type, values[j]) : Convert.ChangeType(values[j], type, CultureInfo.InvariantCulture), null);
			}
			lst.Add(item);
		}
		return lst;
	}
}
