/*
 * Readonly value that pairs a cached handle for a method declaration with the cached method
 * definition used as its body; the constructor sets both fields once and nothing changes them
 * afterwards.
 */
using Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    internal readonly struct MethodImplementation
    {
        public readonly CachedHandle
            MethodDeclaration;

        public readonly CachedMethodDefinition
            MethodBody;

        public MethodImplementation(
            CachedHandle methodDeclaration,
            CachedMethodDefinition methodBody
        )
        {
            MethodDeclaration = methodDeclaration;
            MethodBody = methodBody;
        }
    }
}
