/*
 * Spawns and positions the game's particle and trail effects from prefabs assigned in the
 * inspector. Attached effects (boost, collectible trails, speed lines) are instantiated at the
 * origin, then parented to a target and placed by local offsets, so they follow that target.
 * Collect bursts instead come from the base class's per-prefab pool and stay at a world position.
 * Methods that attach an effect return its ParticleSystem or Transform so the caller can control
 * or remove it.
 */
using UnityEngine;

public class GameSpecialFXManager : ValnevexSpecialFXManager<GameSpecialFXManager> {
    public EmitterController _sparks;
    public EmitterController _menuSparks;
    public EmitterController _crateBreakFX;
    public Transform _megaBoostFX;
    public Transform _boostTrailPrefab;
    public Transform _starTrail;
    public Transform _gasTrail;
    public Transform _starCollectFX;
    public Transform _gasCollectFX;
    public Transform _bikeShadow;
    public Transform _slamLinesFX;
    public Transform _accelLinesFX;
    public Transform _springLinesFX;

    public void PlaySparksFX(Vector3 position, Vector3 relativeVelocity) {
        // Squared speed above 4 means relative speed above 2: a hit at (1,1,0) gives 2 and shows
        // nothing, while (2,1,0) gives 5 and emits.
        if (relativeVelocity.sqrMagnitude > 4) {
            _sparks.Emit(position + new Vector3(0, 0, -4));
        }
    }

    public void PlayMenuSparksFX(Vector3 position) {
        _menuSparks.Emit(position + new Vector3(0, 0, -4));
    }

    public void PlayGUICrateBreakFX(Vector3 position) {
        _crateBreakFX.SetLayer(8);
        _crateBreakFX.EmitWithVelocity(position, Vector3.zero);
    }

    public ParticleSystem AddBikeMegaBoostFX(Transform bike) {
        Transform t = Instantiate(_megaBoostFX, Vector3.zero, Quaternion.identity) as Transform;
        if (t != null) {
            t.parent = bike;
            // The effect sits half the bike's rendered width behind its centre, plus 0.5: bounds 3
            // units wide give x = -1.5 + 0.5 = -1.
            t.localPosition = new Vector3((RendererBounds.ComputeBounds(bike).size.x * -0.5f) + 0.5f, 0, 1);
            t.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
            return t.GetComponent<ParticleSystem>();
        }
        return null;
    }

    /// <summary>
    /// Any type other than the gas kinds, including future ones, falls back to the star trail.
    /// </summary>
    public Transform AddCollectibleTrail(Transform t, CollectibleType type) {
        Transform prefab;
        switch(type) {
            case CollectibleType.star:
            case CollectibleType.pinataStar:
                prefab = _starTrail;
                break;
            case CollectibleType.gas:
            case CollectibleType.pinataGas:
                prefab = _gasTrail;
                break;
            default:
                prefab = _starTrail;
                break;
        }
        Transform trail = (Transform)Instantiate(prefab, t.position, Quaternion.identity);
        if (trail != null) {
            // Parenting makes the trail move with the collectible and be destroyed along with it.
            trail.parent = t;
        }
        return trail;
    }

    public void AddCollectibleCollectFX(Vector3 position, CollectibleType type) {
        Transform prefab;
        switch(type) {
            case CollectibleType.star:
            case CollectibleType.pinataStar:
                prefab = _starCollectFX;
                break;
            case CollectibleType.gas:
            case CollectibleType.pinataGas:
                prefab = _gasCollectFX;
                break;
            default:
                prefab = _starCollectFX;
                break;
        }
        // Taken from the pool rather than Instantiate, and left unparented, so only its position
        // is reset before replaying.
        Transform t = InstantiateFX(prefab);
        if (t != null) {
            t.position = position;
            ParticleSystem p = t.GetComponent<ParticleSystem>();
            if (p != null) {
                p.Play();
            }
        }
    }

    public void AddBikeShadow(BikeController bike) {
        Transform t = Instantiate(_bikeShadow, Vector3.zero, Quaternion.identity) as Transform;
        if (t != null) {
            BikeShadow s = t.GetComponent<BikeShadow>();
            // The shadow is not parented; the bike is handed over through Setup.
            s.Setup(bike);
        }
    }

    public ParticleSystem AddSlamLinesFX(Transform parent) {
        Transform t = Instantiate(_slamLinesFX, Vector3.zero, Quaternion.identity) as Transform;
        if (t != null) {
            t.parent = parent;
            t.localPosition = new Vector3(0, 0, 3);
            // The -90 degree X rotation turns the emitter's forward axis to point along the
            // parent's vertical.
            t.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            return t.GetComponent<ParticleSystem>();
        }
        return null;
    }

    public ParticleSystem AddAccelLinesFX(Transform target) {
        Transform t = Instantiate(_accelLinesFX, Vector3.zero, Quaternion.identity) as Transform;
        if (t != null) {
            t.parent = target;
            t.localPosition = new Vector3(0, 0, -1);
            return t.GetComponent<ParticleSystem>();
        }
        return null;
    }

    public ParticleSystem AddSpringLinesFX(Transform target) {
        Transform t = Instantiate(_springLinesFX, Vector3.zero, Quaternion.identity) as Transform;
        if (t != null) {
            t.parent = target;
            t.localPosition = new Vector3(-1.5f, 0, -1);
            return t.GetComponent<ParticleSystem>();
        }
        return null;
    }

}
