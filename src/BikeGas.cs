using UnityEngine;

/// <summary>
/// The bike's gas: a full tank lasts the settings' seconds of riding, past the setup.
/// </summary>
public class BikeGas : MonoBehaviour
{
	private BikeController _bike;
	private float _full;
	private float _gas;

	private void Awake()
	{
		_bike = GetComponent<BikeController>();
		_full = _bike.Settings._gasFullAmount;
		_gas = _full;
	}

	public bool HasGas()
	{
		return _gas > 0f;
	}

	/// <summary>
	/// What is left of a full tank, from 0 to 1.
	/// </summary>
	public float GetGas01()
	{
		return _gas / _full;
	}

	/// <summary>
	/// Gas from a can, never past a full tank.
	/// </summary>
	public void AddGas(float amount)
	{
		_gas = Mathf.Min(_full, _gas + amount);
	}

	private void FixedUpdate()
	{
		if (!_bike.IsCrashed() && !_bike.IsInSetup)
		{
			_gas = Mathf.Max(0f, _gas - Time.deltaTime);
		}
	}
}
