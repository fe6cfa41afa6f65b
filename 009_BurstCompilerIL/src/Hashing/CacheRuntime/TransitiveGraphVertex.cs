/*
 * A graph vertex for one item to visit, whose cache key is built from that item and an options
 * hash in the constructor. Equality and hash code depend only on the item, so two vertices for the
 * same item with different options compare equal and hash alike.
 */
using System.Collections.Generic;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Hashing.CacheRuntime.Graphing;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    internal sealed class TransitiveGraphVertex : DirectedGraphVertexBase
    {
        public readonly ToVisit ToVisit;
        public readonly TransitiveHashCacheKey TransitiveHashCacheKey;
        /// <summary>
        /// Not set by the constructor; this field and ItemHash start at their defaults and stay
        /// writable.
        /// </summary>
        public TransitiveHashCacheValue TransitiveHashCacheValue;
        public Hash128 ItemHash;

        public readonly HashSet<AssemblyNameReferenceAndMetadata> AssemblyDependencies;

        public TransitiveGraphVertex(in ToVisit toVisit, in Hash128 optionsHash)
        {
            ToVisit = toVisit;
            TransitiveHashCacheKey = new TransitiveHashCacheKey(in toVisit, in optionsHash);
            AssemblyDependencies = new HashSet<AssemblyNameReferenceAndMetadata>();
        }
        public override bool Equals(object obj) => obj is TransitiveGraphVertex graphVertex && Equals(graphVertex);

        public bool Equals(TransitiveGraphVertex other) => ToVisit.Equals(other.ToVisit);

        public override int GetHashCode() => ToVisit.GetHashCode();

        public override string ToString() => ToVisit.ToString();
    }
}
