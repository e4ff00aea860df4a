/*
 * Finds an enum value's EnumDesc text by reflection once, then serves it from a static cache keyed
 * by the boxed value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

// 枚举工具：取 [EnumDesc] 描述，没有描述时返回枚举名
public static class EnumTool
{
	private static readonly Dictionary<Enum, string> descMap = new Dictionary<Enum, string>();

	public static string GetDesc(this Enum _value)
	{
		string desc;
		if (!descMap.TryGetValue(_value, out desc))
		{
			// A combined or undefined value has no field of that name, so its ToString text is
			// cached instead.
			FieldInfo field = _value.GetType().GetField(_value.ToString());
			EnumDescAttribute attr = field == null ? null : (EnumDescAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescAttribute));
			desc = attr == null ? _value.ToString() : attr.Desc;
			descMap[_value] = desc;
		}
		return desc;
	}
}
