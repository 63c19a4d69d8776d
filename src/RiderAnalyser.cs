/*
 * Watches the rider's body during a crash to count ragdoll flips, and checks a limb pose when the
 * game ends. While the bike reports a crash, FixedUpdate tracks the body collider's z angle and
 * resets its reference whenever the spin direction changes. It counts a half flip each time the
 * angle crosses that reference, and every second half flip adds a full flip and reports the
 * running count to the stats. On game end, IsLookingAtTheStar compares limb local z angles against
 * the butt's and completes an achievement when they fall in the coded ranges.
 */
using UnityEngine;

public class RiderAnalyser : MonoBehaviour
{
    State _state;
    State _nextState;
    enum State { none, onGround, airborne}

    RiderCollider _collider;

    public Transform[] _arms;
    public Transform[] _feet;
    public Transform[] _legs;
    public Transform _butt;
    public Transform _head;

    BikeController _bike;

    Transform _transform;

    int _numberOfFlipInAJumpCounter;
    int _halfFlipCounter;
    float _lastAngle;
    float _startingFlipAngle;
    float _lastDirection;

    bool _onEnter;

    void Start()
    {
        _bike = transform.parent.GetComponent<BikeController>();
        // The last non-head RiderCollider found becomes the body whose transform is tracked.
        RiderCollider[] colliders = GetComponentsInChildren<RiderCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            if (!colliders[i]._isRidersHead)
            {
                _collider = colliders[i];
            }
        }
        if (_collider == null)
        {
            Debug.LogError("RiderAnalyser - No Body collider found!");
        }
        _transform = _collider.transform;
        _onEnter = true;

        GameEvents.GameEndedEvent += OnGameEnded;
    }

    void OnDestroy()
    {
        GameEvents.GameEndedEvent -= OnGameEnded;
    }

    void OnGameEnded(int distance, int stars, int starsSingleJump, int ragdollDistance, int level, int totalStars, string bikeID)
    {

        if (IsLookingAtTheStar())
        {
            AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.meaningOfLife);
            Debug.Log("ACHIEVEMENT UNLOCK - Meaning of life!");
        }
    }


    public bool IsLookingAtTheStar()
    {
        // Angles are compared as raw eulerAngles values in [0, 360) with no wrap-around. For
        // example, butt 20 and head 10 pass, because 45 >= 20 and 5 <= 20.
        if (_head.localRotation.eulerAngles.z + 35 >= _butt.localRotation.eulerAngles.z &&
            _head.localRotation.eulerAngles.z - 5 <= _butt.localRotation.eulerAngles.z)
        {
            if (_arms[1].localRotation.eulerAngles.z + 290 >= _butt.localRotation.eulerAngles.z && 
                _arms[1].localRotation.eulerAngles.z + 250 <= _butt.localRotation.eulerAngles.z)
            {
                // The leg branches are tried in order. If legs[0] matches, its foot result is
                // returned even when false, and legs[1] is never checked.
                if (_legs[0].localRotation.eulerAngles.z + 10 >= _butt.localRotation.eulerAngles.z &&
                    _legs[0].localRotation.eulerAngles.z - 10 <= _butt.localRotation.eulerAngles.z)
                {
                    return Mathf.Abs(_feet[1].localRotation.eulerAngles.z - _legs[1].localRotation.eulerAngles.z) >= 70 && 
                        Mathf.Abs(_feet[1].localRotation.eulerAngles.z - _legs[1].localRotation.eulerAngles.z) <= 130;
                }
                if (_legs[1].localRotation.eulerAngles.z + 10 >= _butt.localRotation.eulerAngles.z &&
                    _legs[1].localRotation.eulerAngles.z - 10 <= _butt.localRotation.eulerAngles.z)
                {
                    return Mathf.Abs(_feet[0].localRotation.eulerAngles.z - _legs[0].localRotation.eulerAngles.z) >= 190 &&
                        Mathf.Abs(_feet[0].localRotation.eulerAngles.z - _legs[0].localRotation.eulerAngles.z) <= 260;
                }
            }
        }
        return false;
    }


    void FixedUpdate()
    {
        if (_bike.IsCrashed())
        {
            // Only the half-flip state resets on the first crashed step; the full-flip count keeps
            // growing for the component's lifetime.
            if (_onEnter == true)
            {
                _halfFlipCounter = 0;
                _lastDirection = 0;
                _onEnter = false;
            }
            float angle = _transform.eulerAngles.z;
            // DeltaAngle gives the shortest signed step, and Mathf.Sign returns 1 for 0, so
            // direction is always +1 or -1.
            float direction = Mathf.Sign(Mathf.DeltaAngle(_lastAngle, angle));
            if (direction != _lastDirection)
            {
                // The reference sits 90 degrees ahead in the spin direction; an angle of 10
                // spinning positive gives 100.
                _startingFlipAngle = angle + 90 * direction;
                _halfFlipCounter = 0;
            }
            else
            {
                // A negative product means the angle crossed the reference or the point 180
                // degrees opposite. With reference 100, moving from 95 (-5) to 105 (+5) gives -25,
                // and 279 to 281 also flips sign (179 to -179). Each half turn therefore counts
                // once.
                if (Mathf.DeltaAngle(_startingFlipAngle, angle) * Mathf.DeltaAngle(_startingFlipAngle, _lastAngle) < 0)
                {
                    _halfFlipCounter++;
                    // Two half flips make one full flip.
                    if (_halfFlipCounter % 2 == 0)
                    {
                        _numberOfFlipInAJumpCounter++;
                        AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMostRagdollFlip(_bike.Bike, _numberOfFlipInAJumpCounter);
                    }
                }
            }
            _lastAngle = angle;
            _lastDirection = direction;
        }
    }
}
