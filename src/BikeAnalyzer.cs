using UnityEngine;

/// <summary>
/// Watches the bike: it raises a stunt for each full turn in the air, a landing when a wheel
/// touches the ground again (perfect when the bike is within 20° of level) and a wheelie of ten
/// metres or more, and records the run's distance, jumps, altitude, flips, wheelies and upside-down
/// distance.
/// </summary>
public class BikeAnalyzer : MonoBehaviour
{
	private const float PerfectLandingAngle = 20f;
	private const float WheelieStuntDistance = 10f;

	private BikeController _bike;
	private BikeWheel _frontWheel;
	private BikeWheel _backWheel;
	private float _lastAngle;
	private bool _airborne;
	private float _turned;
	private int _flips;
	private float _takeOffX;
	private float _takeOffY;
	private float _maxY;
	private float _wheelieStartX = float.NaN;
	private float _upsideDownStartX = float.NaN;

	private void Start()
	{
		_bike = GetComponent<BikeController>();
		_frontWheel = _bike._frontWheel.GetComponent<BikeWheel>();
		_backWheel = _bike._backWheel.GetComponent<BikeWheel>();
		_lastAngle = _bike.Rigidbody.rotation.eulerAngles.z;
	}

	private void FixedUpdate()
	{
		GameStats stats = AutoSingleton<GameStatsManager>.Instance.CurrentRun;
		if (_bike.IsCrashed())
		{
			// After the crash the distance goes on with the rider's ragdoll.
			stats.RecordDistance(_bike.Bike, _bike.RiderController.Position.x);
			return;
		}
		Vector3 position = _bike.Position;
		float angle = _bike.Rigidbody.rotation.eulerAngles.z;
		stats.RecordDistance(_bike.Bike, position.x);

		if (!_bike.IsTouchingGround())
		{
			if (!_airborne)
			{
				_airborne = true;
				_turned = 0f;
				_flips = 0;
				_takeOffX = position.x;
				_takeOffY = position.y;
				_maxY = position.y;
			}
			_maxY = Mathf.Max(_maxY, position.y);
			_turned += Mathf.DeltaAngle(_lastAngle, angle);
			if (Mathf.Abs(_turned) >= 360f)
			{
				GameEvents.OnStunt(new Stunt(_turned > 0f ? StuntID.backFlip : StuntID.frontFlip));
				_turned -= 360f * Mathf.Sign(_turned);
				_flips++;
				stats.RecordMostFlip(_bike.Bike, _flips);
			}
			Measure(ref _upsideDownStartX, Mathf.Abs(Mathf.DeltaAngle(0f, angle)) > 120f, position.x, d => stats.RecordUpsideDownDistance(_bike.Bike, d));
		}
		else if (_airborne)
		{
			_airborne = false;
			stats.RecordJumpLength(_bike.Bike, position.x - _takeOffX);
			stats.RecordAltitude(_bike.Bike, _maxY - _takeOffY);
			Measure(ref _upsideDownStartX, false, position.x, d => stats.RecordUpsideDownDistance(_bike.Bike, d));
			bool level = Mathf.Abs(Mathf.DeltaAngle(GroundAngle(), angle)) < PerfectLandingAngle;
			GameEvents.OnStunt(new Stunt(level ? StuntID.perfectLanding : StuntID.landing));
		}

		bool wheelie = _backWheel.IsOnGround() && !_frontWheel.IsOnGround();
		Measure(ref _wheelieStartX, wheelie, position.x, d =>
		{
			stats.RecordWheelie(_bike.Bike, d);
			if (d >= WheelieStuntDistance)
			{
				GameEvents.OnStunt(new Stunt(StuntID.wheelie));
			}
		});
		_lastAngle = angle;
	}

	/// <summary>
	/// Measures a stretch of road along which the condition holds, and hands its length on when
	/// it ends.
	/// </summary>
	private static void Measure(ref float startX, bool condition, float x, System.Action<float> onEnd)
	{
		if (condition && float.IsNaN(startX))
		{
			startX = x;
		}
		else if (!condition && !float.IsNaN(startX))
		{
			onEnd(x - startX);
			startX = float.NaN;
		}
	}

	private float GroundAngle()
	{
		float x = _bike.Position.x;
		GroundManager ground = AutoSingleton<GroundManager>.Instance;
		return Mathf.Atan2(ground.GetGroundHeight(x + 0.5f) - ground.GetGroundHeight(x - 0.5f), 1f) * 180f / Mathf.PI;
	}
}
