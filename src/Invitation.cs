/*
 * Holds one invitation to a friend and round-trips it through JSON, writing the date in the "o"
 * format with invariant culture.
 */
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// An invitation sent to a friend to get the game, accepted once that friend has it.
/// </summary>
public class Invitation
{
	public string FriendId { get; private set; }
	public bool Accepted { get; set; }
	public DateTime Date { get; private set; }

	public Invitation(string friendId, bool accepted, DateTime date)
	{
		FriendId = friendId;
		Accepted = accepted;
		Date = date;
	}

	public Hashtable ToJsonData()
	{
		Hashtable data = new Hashtable();
		data["FriendId"] = FriendId;
		data["Accepted"] = Accepted;
		data["Date"] = Date.ToString("o", CultureInfo.InvariantCulture);
		return data;
	}

	public static Invitation FromJsonData(Hashtable data)
	{
		string friendId = JsonUtil.ExtractString(data, "FriendId", string.Empty);
		// Only a stored bool true counts; a missing value or any other type reads as not accepted.
		bool accepted = data["Accepted"] is bool && (bool)data["Accepted"];
		// A missing date falls back to DateTime.MinValue, and RoundtripKind keeps the Kind that
		// the "o" string recorded.
		DateTime date = DateTime.Parse(JsonUtil.ExtractString(data, "Date", DateTime.MinValue.ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		return new Invitation(friendId, accepted, date);
	}
}
