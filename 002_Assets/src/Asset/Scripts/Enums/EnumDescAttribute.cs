/*
 * Attribute on enum fields that carries a display text, read back by EnumTool.
 */
using System;

// 枚举值的中文描述（面板预制名、界面文字），由 EnumTool.GetDesc 读取
[AttributeUsage(AttributeTargets.Field)]
public class EnumDescAttribute : Attribute
{
	public string Desc { get; private set; }

	public EnumDescAttribute(string _desc)
	{
		Desc = _desc;
	}
}
