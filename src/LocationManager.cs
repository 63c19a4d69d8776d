using UnityEngine;

/// <summary>
/// The effects of the location the run is in: the dust, ground chunks and skid marks the wheels
/// throw up.
/// </summary>
public class LocationManager : AutoSingleton<LocationManager>
{
	private EmitterController _skid;

	public Transform GetDustFXPrefab()
	{
		return ((GameObject)Resources.Load("FX/Dust")).transform;
	}

	public Transform GetGroundChunkFXPrefab()
	{
		return ((GameObject)Resources.Load("FX/GroundChunk")).transform;
	}

	public EmitterController GetSkidEmitterController()
	{
		if (_skid == null)
		{
			_skid = ((GameObject)Instantiate(Resources.Load("FX/Skid"), GameSettings.OutOfWorldVector, Quaternion.identity)).GetComponent<EmitterController>();
		}
		return _skid;
	}
}
