using Xunit;

public class CSVDataTests
{
	[Fact]
	public void ReadsCellsByTheHeadersColumnNames()
	{
		CSVData data = new CSVData("Name\tCount\tRatio\r\nfirst\t3\t0.25\r\n\r\n\t\t\nshort\n", '\t');

		// An empty line is dropped, a line of empty cells is a row.
		Assert.Equal(3, data.Count);
		Assert.Equal("first", data.GetString(0, "Name"));
		Assert.Equal(3, data.GetInt(0, "Count"));
		Assert.Equal(0.25f, data.GetFloat(0, "Ratio"));
		Assert.Equal(string.Empty, data.GetString(1, "Name"));
		Assert.Equal(string.Empty, data.GetString(2, "Count"));
		Assert.Equal(0, data.GetInt(2, "Count"));
		Assert.Equal(string.Empty, data.GetString(0, "NoSuchColumn"));
	}
}
