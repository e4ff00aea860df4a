// 跑道索引表（CSV/RoadIndex）的一行；ComplexSectionType 为 "区块类型,个数;..."，放在最后一列
public class RoadIndexData
{
	/// <summary>
	/// The reader fills these by header name rather than position, and only because of the
	/// CsvColumn mark.
	/// </summary>
	[CsvColumn] public int Id { get; set; }
	[CsvColumn] public RoadType RoadType { get; set; }
	[CsvColumn] public RoadHardLevel HardLevel { get; set; }
	[CsvColumn] public RoadShapeType ShapeType { get; set; }
	[CsvColumn] public SectionType SectionType { get; set; }
	[CsvColumn] public float RoadHeight { get; set; }
	/// <summary>
	/// This column must stay last so the reader keeps its commas.
	/// </summary>
	[CsvColumn] public string ComplexSectionType { get; set; }
}
