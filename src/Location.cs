using UnityEngine;

/// <summary>
/// Sits on a location's prefab; LocationFactory names it from the Locations table.
/// </summary>
public class Location : MonoBehaviour
{
	public string ID { get; set; }
	public string DisplayName { get; set; }
}
