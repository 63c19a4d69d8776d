using UnityEngine;

/// <summary>
/// A button that shows a bike's icon and stands for the bike.
/// </summary>
public class MetroButtonBike : MetroButton
{
	private Bike _bike;

	public static MetroButtonBike Create(Bike bike, float scale)
	{
		MetroButtonBike button = new GameObject(typeof(MetroButtonBike).ToString()).AddComponent<MetroButtonBike>();
		button._bike = bike;
		button.Add(MetroIconBike.Create(bike, scale));
		return button;
	}

	public Bike GetBike()
	{
		return _bike;
	}
}
