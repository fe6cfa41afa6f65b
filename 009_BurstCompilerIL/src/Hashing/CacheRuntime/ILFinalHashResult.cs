/*
 * Bundles a final 128-bit hash with a set of referenced assemblies; the struct's fields are
 * read-only, but the set they point to stays mutable.
 */
using System.Collections.Generic;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    public readonly struct ILFinalHashResult
    {
        public readonly Hash128 Hash;
        public readonly HashSet<AssemblyNameReferenceAndMetadata> ReferencedAssemblies;

        public ILFinalHashResult(in Hash128 hash, HashSet<AssemblyNameReferenceAndMetadata> referencedAssemblies)
        {
            Hash = hash;
            ReferencedAssemblies = referencedAssemblies;
        }
    }
}
