/*
 * Checks that a road row prints its fields in order, with unset scale values printed as -99.
 */
using Xunit;

public class RoadIndexTests
{
	[Fact]
	public void RoadRowPrintsItsColumnsAndKeepsUnsetScale()
	{
		var row = new SingleRoadIndex { RowName = (ROAD_ROW_TYPE)1, ID1 = 3, ID2 = 7, PX = 2, PY = 0, PZ = 15, Others = "1010" };
		Assert.Equal("1,3,7,2,0,15,1010,0,0,0,-99,-99,-99", row.GetStr());
		Assert.Equal(15f, row.Pos.z);
	}
}
