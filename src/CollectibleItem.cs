using UnityEngine;

/// <summary>
/// A collectible in the world. Collected by a bike, it gives its value (stars or gas) and goes
/// back out of the world until it is reused.
/// </summary>
public class CollectibleItem : MonoBehaviour
{
	public CollectibleType _type;

	private bool _active;

	public Rigidbody Rigidbody
	{
		get { return rigidbody; }
	}

	public void Reset()
	{
		_active = false;
		if (Rigidbody != null)
		{
			Rigidbody.velocity = Vector3.zero;
			Rigidbody.useGravity = false;
		}
	}

	public void Activate()
	{
		_active = true;
	}

	public void Collide(BikeController bike, Collider other)
	{
		if (!_active)
		{
			return;
		}
		_active = false;
		int value = (int)AutoSingleton<CollectibleManager>.Instance.GetCollectible(_type).Value;
		if (_type == CollectibleType.star || _type == CollectibleType.pinataStar)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordStarsPickedUp(bike.Bike, value);
		}
		else if (_type == CollectibleType.gas)
		{
			bike.BikeGas.AddGas(value);
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordGasCanPickedUp(bike.Bike);
		}
		PrefabSingleton<GameSpecialFXManager>.Instance.AddCollectibleCollectFX(transform.position, _type);
		transform.position = GameSettings.OutOfWorldVector;
		if (Rigidbody != null)
		{
			Rigidbody.useGravity = false;
			Rigidbody.velocity = Vector3.zero;
		}
	}
}
