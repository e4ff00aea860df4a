/*
 * Counts effect creations per EFFECT_TYPE while an instance exists. Instance is null otherwise,
 * and OnDestroy clears it only if it still points at this object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	// 特效性能测试：挂在场景里时统计各类特效的创建次数
	public class ProfilerEffectTest : MonoBehaviour
	{
		public static ProfilerEffectTest Instance = null;

		public Dictionary<EFFECT_TYPE, int> CountMap = new Dictionary<EFFECT_TYPE, int>();

		void Awake()
		{
			Instance = this;
		}

		void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		public void AddCount(EFFECT_TYPE _type)
		{
			int count;
			CountMap.TryGetValue(_type, out count);
			CountMap[_type] = count + 1;
		}
	}
}
