using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A table exported from the config sheets: the first line names the columns, each further line
/// is a row. Empty lines are dropped; a cell that is missing reads as empty.
/// </summary>
public class CSVData
{
	private Dictionary<string, int> _columns;
	private List<string[]> _rows;

	public CSVData(string content, char separator)
	{
		_columns = new Dictionary<string, int>();
		_rows = new List<string[]>();

		string[] lines = content.Split('\n');
		string[] header = lines[0].TrimEnd('\r').Split(separator);
		for (int i = 0; i < header.Length; ++i)
		{
			_columns[header[i].Trim()] = i;
		}

		for (int i = 1; i < lines.Length; ++i)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length > 0)
			{
				_rows.Add(line.Split(separator));
			}
		}
	}

	public int Count
	{
		get { return _rows.Count; }
	}

	public string GetString(int row, string column)
	{
		int index;
		if (!_columns.TryGetValue(column, out index) || index >= _rows[row].Length)
		{
			return string.Empty;
		}
		return _rows[row][index].Trim();
	}

	/// <summary>
	/// An empty or unreadable cell reads as 0.
	/// </summary>
	public int GetInt(int row, string column)
	{
		int value;
		int.TryParse(GetString(row, column), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	/// <summary>
	/// An empty or unreadable cell reads as 0.
	/// </summary>
	public float GetFloat(int row, string column)
	{
		float value;
		float.TryParse(GetString(row, column), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}
}
