using UnityEngine;

/// <summary>
/// Takes up room in a layout; it may hold a background or children of its own.
/// </summary>
public class MetroSpacer : MetroWidget
{
	public static MetroSpacer Create()
	{
		return Create(1f);
	}

	public static MetroSpacer Create(float mass)
	{
		MetroSpacer spacer = Create(typeof(MetroSpacer).ToString());
		spacer.SetMass(mass);
		return spacer;
	}

	public static MetroSpacer Create(string name)
	{
		return new GameObject(name).AddComponent<MetroSpacer>();
	}
}
