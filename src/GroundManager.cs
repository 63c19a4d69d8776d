using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground of the run, made in stretches ahead of the game camera and dropped behind it. A flat
/// start, then hills that grow higher down the road, with kicker ramps where the ActionProps table
/// puts them; the same for a given seed.
/// </summary>
public class GroundManager : AutoSingleton<GroundManager>
{
	private const float FlatStart = 40f;
	private const float StretchLength = 40f;
	private const float Ahead = 160f;
	private const float Behind = 80f;
	private const float RampLength = 6f;
	private const float RampSlope = 0.8f;

	private float _phase;
	private System.Random _random;
	private float _kickersTo;
	private List<KeyValuePair<float, ActionPropsConfig>> _kickers = new List<KeyValuePair<float, ActionPropsConfig>>();
	private GameObject _opponentFlag;
	private float _builtTo = -StretchLength;
	private Queue<Curve> _stretches = new Queue<Curve>();

	protected override void OnAwake()
	{
		_phase = SeedUtil.GetRandomSeed() % 1000 / 1000f * 2f * Mathf.PI;
		_random = new System.Random(SeedUtil.GetRandomSeed());
		Build(PrefabSingleton<CameraGame>.Instance.transform.position.x);
	}

	/// <summary>
	/// How far the opponent got, where their flag is put up.
	/// </summary>
	public int OpponentDistance { get; set; }

	public void ShowOpponentFlag()
	{
		if (_opponentFlag == null)
		{
			_opponentFlag = new GameObject("OpponentFlag");
			_opponentFlag.AddComponent<MeshRenderer>();
			_opponentFlag.transform.position = new Vector3(OpponentDistance, GetGroundHeight(OpponentDistance), 0f);
		}
	}

	/// <summary>
	/// The height of the ground's surface at x.
	/// </summary>
	public float GetGroundHeight(float x)
	{
		if (x <= FlatStart)
		{
			return 0f;
		}
		float road = x - FlatStart;
		float grow = Mathf.Min(1f, road / 400f);
		float hills = Mathf.Sin(road / 25f + _phase) * (4f + 8f * grow) + Mathf.Sin(road / 9f + 2f * _phase) * 1.5f * grow;
		float ramp = x - GetKickerBefore(x);
		// The kicker falls as steeply as it climbs: the ground box under a sheer drop would stand in
		// the air over the ramp.
		float kicker = ramp >= 0f && ramp < 2f * RampLength ? (RampLength - Mathf.Abs(ramp - RampLength)) * RampSlope : 0f;
		return hills - Mathf.Sin(_phase) * (4f + 8f * grow) + kicker;
	}

	/// <summary>
	/// Where the last kicker up to x starts, drawing the kickers down the road to there: each the
	/// next a gap past the last, with a row of the ActionProps table that holds its distance.
	/// </summary>
	private float GetKickerBefore(float x)
	{
		while (_kickersTo <= x)
		{
			_kickersTo += Mathf.Lerp(Database.KeyValuesDB.Get(ACTIONPROPS.MIN_DISTANCE, 100f), Database.KeyValuesDB.Get(ACTIONPROPS.MAX_DISTANCE, 100f), (float)_random.NextDouble());
			WeightedList<ActionPropsConfig> rows = new WeightedList<ActionPropsConfig>(_random.Next());
			foreach (ActionPropsConfig row in Database.ActionPropsDB.GetActionPropsConfigs().Values)
			{
				if (row.MinDistance <= _kickersTo && _kickersTo <= row.MaxDistance)
				{
					rows.Add(row, row.Frequency);
				}
			}
			if (rows.GetList().Count > 0)
			{
				_kickers.Add(new KeyValuePair<float, ActionPropsConfig>(_kickersTo, rows.Pick()));
			}
		}
		for (int i = _kickers.Count - 1; i >= 0; i--)
		{
			if (_kickers[i].Key <= x)
			{
				return _kickers[i].Key;
			}
		}
		return float.MinValue;
	}

	private void LateUpdate()
	{
		Build(PrefabSingleton<CameraGame>.Instance.transform.position.x);
	}

	private void Build(float x)
	{
		while (_builtTo < x + Ahead)
		{
			Curve curve = new GameObject("Ground").AddComponent<Curve>();
			for (float px = _builtTo; px <= _builtTo + StretchLength; px += 1f)
			{
				curve.AddPoint(new Vector3(px, GetGroundHeight(px), 0f), Vector3.up);
			}
			CurveBoxCollider.Create(curve);
			foreach (KeyValuePair<float, ActionPropsConfig> kicker in _kickers.FindAll(k => k.Key >= _builtTo && k.Key < _builtTo + StretchLength))
			{
				foreach (string prefab in kicker.Value.Prefabs)
				{
					float top = kicker.Key + RampLength;
					GameObject prop = (GameObject)Instantiate(Resources.Load(prefab), new Vector3(top, GetGroundHeight(top), 0f), Quaternion.identity);
					prop.transform.parent = curve.transform;
				}
			}
			_stretches.Enqueue(curve);
			_builtTo += StretchLength;
		}
		while (_stretches.Count > 0 && _stretches.Peek().GetPoints()[0].position.x + StretchLength < x - Behind)
		{
			Destroy(_stretches.Dequeue().gameObject);
		}
	}
}
