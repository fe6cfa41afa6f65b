using Unity.Burst.LowLevel;

namespace Burst.Compiler.IL.Helpers
{
    // We're using the builder to compute identifier hashes, so we won't need more than 1 object in the pool
    // by default. We're allowing for up to 4 just in case we start doing things in parallel and we don't want
    // to deal with the locking overhead of the ObjectPool (the settings are lockless).
    public struct Hash128BuilderSettings : IObjectPoolSettings<Hash128Builder>
    {
        public int GetInitialSize() => 1;

        public int GetMaximumSize() => 4;

        /// <summary>
        /// Clears a returned builder so the next hash does not include earlier input.
        /// </summary>
        public void ResetObject(Hash128Builder t) => t.Reset();
    }

    /// <summary>
    /// Adds no members. All behaviour comes from ObjectPool with Hash128BuilderSettings.
    /// </summary>
    public sealed class Hash128BuilderPool : ObjectPool<Hash128Builder, Hash128BuilderSettings>
    {
    }
}
