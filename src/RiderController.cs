using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rider on a bike, dressed in its skins. Here it only poses, as the menus show it.
/// </summary>
public class RiderController : MonoBehaviour
{
	private Dictionary<SkinSection, SkinConfig> _skins = new Dictionary<SkinSection, SkinConfig>();

	public void Setup(GameObject bike, Dictionary<SkinSection, SkinConfig> skins, float headMinAngle, float headMaxAngle, float headTargetAngle)
	{
		foreach (SkinConfig skin in skins.Values)
		{
			ApplySkin(skin);
		}
	}

	public void ApplySkin(SkinConfig skin)
	{
		_skins[skin.Section] = skin;
	}
}
