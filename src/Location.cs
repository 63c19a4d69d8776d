using System;
using UnityEngine;

/// <summary>
/// Sits on a location's prefab; LocationFactory names it from the Locations table.
/// </summary>
public class Location : MonoBehaviour, IComparable<Location>
{
	public string ID { get; set; }
	public string DisplayName { get; set; }

	/// <summary>
	/// Locations sort by the name the player reads.
	/// </summary>
	public int CompareTo(Location other)
	{
		return string.Compare(DisplayName.Localize(), other.DisplayName.Localize(), StringComparison.CurrentCulture);
	}
}
