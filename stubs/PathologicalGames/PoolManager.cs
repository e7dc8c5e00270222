// Stand-in for PathologicalGames' PoolManager (PoolManager.Pools, the pools by name).
using System.Collections.Generic;

namespace PathologicalGames {
    public static class PoolManager {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // A pool not created yet is created on first access.
        public SpawnPool this[string poolName] {
            get {
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool)) {
                    pool = new SpawnPool(poolName);
                    pools.Add(poolName, pool);
                }
                return pool;
            }
        }
    }
}
