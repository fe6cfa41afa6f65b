/*
 * Settings that report an initial and maximum pool size of one and clear a dictionary on reset;
 * DictionaryPool binds them to the generic object pool.
 */
using System.Collections.Generic;

namespace Burst.Compiler.IL.Helpers
{
    public struct DictionaryPoolSettings<K, V> : IObjectPoolSettings<Dictionary<K, V>>
    {
        public int GetInitialSize()
        {
            return 1;
        }

        public int GetMaximumSize()
        {
            return 1;
        }

        public void ResetObject(Dictionary<K, V> t)
        {
            // Clearing makes a reused dictionary start empty.
            t.Clear();
        }
    }

    public sealed class DictionaryPool<K, V> : ObjectPool<Dictionary<K, V>, DictionaryPoolSettings<K, V>>
    {
    }
}
