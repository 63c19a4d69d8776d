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

	/// <summary>
	/// A selected bike's button is highlighted; the others are see-through.
	/// </summary>
	public void Select(bool selected)
	{
		SetStyle(selected ? MetroStyle.Highlight : MetroStyle.Transparent);
	}

	public Bike GetBike()
	{
		return _bike;
	}
}
