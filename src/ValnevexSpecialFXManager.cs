/*
 * Keeps one object pool per effect prefab so repeated effects reuse instances instead of always
 * instantiating. The dictionary is created in OnAwake, which must run before InstantiateFX.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValnevexSpecialFXManager<T> : PrefabSingleton<T> where T : MonoBehaviour {
    private Dictionary<Transform, Pool<Transform>> _fxCache;

    protected override void OnAwake() {
        _fxCache = new Dictionary<Transform, Pool<Transform>>();
    }

    public Transform InstantiateFX(Transform prefab) {
        // A pool is created lazily the first time a prefab is requested, or if its entry was set
        // to null.
        if (!_fxCache.ContainsKey(prefab) || _fxCache[prefab] == null) {
            int initialSize = 16;
            _fxCache[prefab] = new Pool<Transform>(initialSize, () => {
                return (Transform)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            });
        }
        return _fxCache[prefab].Get();
    }
}
