// Stand-in for PathologicalGames' SpawnPool: instances of prefabs by name, despawned ones kept for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
    public class SpawnPool {
        readonly string poolName;
        readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();
        readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        GameObject group;

        internal SpawnPool(string poolName) {
            this.poolName = poolName;
        }

        // The pool's own object; despawned instances wait under it. It belongs to the current scene,
        // so after a scene change a new one is made (the old instances went with the old scene).
        public Transform transform {
            get {
                if (group == null) {
                    group = new GameObject(poolName);
                    despawned.Clear();
                    spawned.Clear();
                }
                return group.transform;
            }
        }

        // Host-facing: registers the prefab that Spawn(prefabName) instantiates.
        public void AddPrefab(string prefabName, Transform prefab) {
            prefabs[prefabName] = prefab;
        }

        // An instance of the named prefab under the pool, active (its Awake/OnEnable have run),
        // at the world origin.
        public Transform Spawn(string prefabName) {
            Transform parent = transform;
            Transform inst = TakeDespawned(prefabName);
            if (inst == null) {
                Transform prefab;
                if (!prefabs.TryGetValue(prefabName, out prefab) || prefab == null) {
                    Debug.LogError(string.Format("SpawnPool {0}: no prefab named {1}", poolName, prefabName));
                    return null;
                }
                int n;
                counts.TryGetValue(prefabName, out n);
                counts[prefabName] = ++n;
                inst = Object.Instantiate(prefab.gameObject).transform;
                inst.name = prefabName + n.ToString("000");
            }
            spawned[inst] = prefabName;
            inst.SetParent(parent);
            inst.position = Vector3.zero;
            inst.rotation = Quaternion.identity;
            inst.gameObject.SetActive(true);
            return inst;
        }

        Transform TakeDespawned(string prefabName) {
            List<Transform> list;
            if (!despawned.TryGetValue(prefabName, out list)) return null;
            while (list.Count > 0) {
                Transform t = list[0];
                list.RemoveAt(0);
                if (t != null) return t;
            }
            return null;
        }

        public void Despawn(Transform instance) {
            Despawn(instance, transform);
        }

        // Deactivates the instance and keeps it, under parent, for a later Spawn.
        public void Despawn(Transform instance, Transform parent) {
            string prefabName;
            if (instance == null || !spawned.TryGetValue(instance, out prefabName)) {
                Debug.LogError(string.Format("SpawnPool {0}: {1} has not been spawned by this pool", poolName,
                    instance == null ? "null" : instance.name));
                return;
            }
            spawned.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent);
            List<Transform> list;
            if (!despawned.TryGetValue(prefabName, out list)) {
                list = new List<Transform>();
                despawned.Add(prefabName, list);
            }
            list.Add(instance);
        }

        public bool IsSpawned(Transform instance) {
            if (instance == null) return false;
            if (group == null) return false;
            return spawned.ContainsKey(instance);
        }
    }
}
