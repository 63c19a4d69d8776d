using UnityEngine;

/// <summary>
/// The icon of a bike.
/// </summary>
public class MetroIconBike : MetroIcon
{
	public static MetroIconBike Create(Bike bike, float scale)
	{
		return Setup(new GameObject(typeof(MetroIconBike).ToString()).AddComponent<MetroIconBike>(), bike.PaintJobConfig.Path + "/Icon", scale);
	}
}
