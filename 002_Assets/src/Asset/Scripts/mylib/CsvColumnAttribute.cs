using System;

// 标记 CSV 表中按属性名对应一列的属性（见 DataManager 的 CSV 读取）
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class CsvColumnAttribute : Attribute
{
}
