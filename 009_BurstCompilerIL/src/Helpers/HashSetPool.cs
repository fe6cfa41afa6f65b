using System.Collections.Generic;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Pool for <see cref="HashSet{T}"/> instances.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public struct HashSetPoolSettings<T> : IObjectPoolSettings<HashSet<T>>
    {
        /// <summary>
        /// The initial size for this object pool
        /// </summary>
        public int GetInitialSize() => 1;

        /// <summary>
        /// Maximum size for this pool.
        /// </summary>
        public int GetMaximumSize() => 2;

        /// <summary>
        /// Resets the object before it is pooled.
        /// </summary>
        /// <param name="t"></param>
        public void ResetObject(HashSet<T> t)
        {
            // Clearing here means a set taken from the pool never carries elements from its
            // previous user. The pool itself is unshown, so whether it calls this on return or on
            // reuse is not stated.
            t.Clear();
        }
    }

    /// <summary>
    /// Pool for <see cref="HashSet{T}"/> instances.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class HashSetPool<T> : ObjectPool<HashSet<T>, HashSetPoolSettings<T>>
    {

    }
}
