/*
 * Collects the stunts reported since the last landing. When a landing follows at least one other
 * stunt, it records stats, awards stars and passes the sequence to BikeBoost. Stars come from a
 * pool of _maxItems pre-made star collectibles kept off-world and cycled through a queue. Stunts
 * are ignored after the crash event.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System.Collections;
using UnityEngine;

public class BikeStunt : MonoBehaviour
{
	private BikeController _bike;
	private BikeBoost _boost;
	private Queue<Stunt> _stunts;
	private Queue<CollectibleItem> _instances;
	private bool _crashed;
	private bool _lastLandingActivatedMegaboost;
	private int _numberOfConsecutiveLanding;
	private StuntID _consecutiveLandingType;
	private float _stuntDecay;
	private float _stuntMaxDecay;
	private int _maxItems;
	
	private void Awake()
	{
		_crashed = false;
		_lastLandingActivatedMegaboost = false;
		_stunts = new Queue<Stunt>();
		_numberOfConsecutiveLanding = 0;
		_consecutiveLandingType = StuntID.invalid;
		
		KeyValuesDatabase localDatabase = Database.KeyValuesDB;
		_stuntDecay = localDatabase.Get<float>(STUNTS.DECAY, 0.1f);
		_stuntMaxDecay = localDatabase.Get<float>(STUNTS.MAX_DECAY, 0.6f);
		_maxItems = localDatabase.Get<int>(STUNTS.MAX_ITEMS, 50);
		// The pool is filled once here, so spawning stars never instantiates.
		_instances = new Queue<CollectibleItem>(_maxItems);
		
		GameObject starPrefab = AutoSingleton<CollectibleManager>.Instance.GetCollectible(CollectibleType.pinataStar).Prefab;
		
		for (int i = 0; i < _maxItems; i++)
		{
			CollectibleItem item = (Instantiate(starPrefab, GameSettings.OutOfWorldVector, Quaternion.identity) as GameObject).GetComponent<CollectibleItem>();
			_instances.Enqueue(item);
		}
	}

	private void Start()
	{
		_bike = GetComponent<BikeController>();
		// Start runs after Setup has assigned BikeBoost, so the subscription finds it.
		_boost = _bike.BikeBoost;
		_boost.OnLandingMegaboostState += OnLandingMegaboostState;
		GameEvents.CrashEvent += OnCrash;
		GameEvents.StuntEvent += OnStuntEvent;
	}
	
	private void OnStuntEvent(Stunt stunt)
	{
		if (!_crashed)
		{
	        _stunts.Enqueue(stunt);
	
	        if (stunt.IsLanding)
	        {
	            // More than one item means the landing came after at least one stunt. A bare
	            // landing only clears the queue.
	            if (_stunts.Count > 1)
	            {
					// The streak resets when the landing type changes; three same-type landings in
					// a row count 1, 2, 3.
					if (_consecutiveLandingType != stunt.StuntID)
					{
						_numberOfConsecutiveLanding = 0;
					}
					
					_consecutiveLandingType = stunt.StuntID;
					
					_numberOfConsecutiveLanding++;
					
					AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordNumberOfStunts(_bike.Bike, _stunts.Count);
					AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMostStunt(_bike.Bike, _stunts.Count);
					AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordConsecutiveLanding(_bike.Bike, _numberOfConsecutiveLanding, stunt);
					AutoSingleton<AchievementsManager>.Instance.OnConsecutiveLanding(_numberOfConsecutiveLanding, stunt.StuntID);
					
					GrantStarsForStunts();
	              	_boost.OnLandStunt(_stunts, stunt);
	            }
				
	            // The queue is cleared on every landing, so each sequence holds exactly one
	            // landing, at its end.
	            _stunts.Clear();
	        }
		}
    }

    public void OnCrash()
	{
		_crashed = true;
	}

	private void OnDisable()
	{
		GameEvents.CrashEvent -= OnCrash;
		GameEvents.StuntEvent -= OnStuntEvent;
	}

	private void OnLandingMegaboostState(bool currentLandingActivateMegaboost)
	{
		_lastLandingActivatedMegaboost = currentLandingActivateMegaboost;
	}

	private void GrantStarsForStunts()
	{
		Dictionary<StuntID, float> stuntsStreakDecay = new Dictionary<StuntID, float>();

        float totalStarsPerLanding = 0f;
        float totalStarsMultiplierPerStunt = 0f;
		
        foreach(Stunt stunt in _stunts)
        {
            if (stunt.IsLanding)
            {
                totalStarsMultiplierPerStunt += stunt.Stars;
            }
            else
            {
                if (!stuntsStreakDecay.ContainsKey(stunt.StuntID))
                    stuntsStreakDecay[stunt.StuntID] = 1f;

                // Repeats of one stunt are weighted down: each repeat lowers the weight by
                // _stuntDecay while it is still at least _stuntMaxDecay, then it stays fixed. With
                // the defaults this gives 1, 0.9, 0.8 and so on.
                totalStarsPerLanding += stunt.Stars * stuntsStreakDecay[stunt.StuntID];

                if (stuntsStreakDecay[stunt.StuntID] >= _stuntMaxDecay)
                {
                    stuntsStreakDecay[stunt.StuntID] -= _stuntDecay;
                }
            }
        }
		
		// For example, two flips worth 2 stars each with a landing worth 1.5 give (2 + 1.8) × 1.5
		// = 5.7, so 5 stars. The cap keeps one burst from reusing a pooled star.
		int numberOfCollectiblesToSpawn = Mathf.Min(_maxItems, Mathf.FloorToInt(totalStarsPerLanding * totalStarsMultiplierPerStunt));
		
		AutoSingleton<AchievementsManager>.Instance.CheckSingleJumpStarsAchievements(numberOfCollectiblesToSpawn);
		
		for (int i = 0; i < numberOfCollectiblesToSpawn; i++)
		{
			Vector3 offset = new Vector3(Random.Range(-30f, 30f), Random.Range(-30f, 30f), 0f);
			
			CollectibleItem item = _instances.Dequeue();
			item.Reset();
			// The ±30 offset scaled by the fixed step places a star close to the bike. Its
			// velocity is the same offset plus the bike's forward speed, so the stars burst
			// outward and keep pace.
			item.transform.position = _bike.Position + offset * Time.fixedDeltaTime;
			
			Vector3 velocity = offset;
			velocity.x += _bike.Velocity.x;
			
			Rigidbody itemRigidbody = item.Rigidbody;
			
			if (itemRigidbody != null)
			{
				itemRigidbody.useGravity = true;
				itemRigidbody.velocity = velocity;
				itemRigidbody.WakeUp();
			}
			
			item.Activate();
			item.Collide(_bike, null);
			
			// The star goes to the back of the queue, so the oldest star is reused next.
			_instances.Enqueue(item);
		}
		
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordStarsMadeByBikeSingleJump(_bike.Bike, numberOfCollectiblesToSpawn);
	}
}
