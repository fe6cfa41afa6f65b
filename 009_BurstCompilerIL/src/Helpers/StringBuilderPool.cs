using System.Text;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Pool for <see cref="StringBuilder"/> instances.
    /// </summary>
    public struct StringBuilderPoolSettings : IObjectPoolSettings<StringBuilder>
    {
        /// <summary>
        /// The initial size for this object pool
        /// </summary>
        public int GetInitialSize() => 1;

        /// <summary>
        /// Maximum size for this pool.
        /// </summary>
        public int GetMaximumSize() => 3;

        /// <summary>
        /// Resets the object before it is pooled.
        /// </summary>
        /// <param name="t"></param>
        public void ResetObject(StringBuilder t)
        {
            // Clear keeps the builder's capacity, so a pooled builder that grew large stays large.
            t.Clear();
        }
    }

    /// <summary>
    /// Pool for <see cref="StringBuilder"/> instances.
    /// </summary>
    public sealed class StringBuilderPool : ObjectPool<StringBuilder, StringBuilderPoolSettings>{}
}
