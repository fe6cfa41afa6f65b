/*
 * Wraps a pointer to a cached assembly-reference entry together with the assembly state that owns
 * it. The name is looked up in that state's string table each time it is read.
 */
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Hashing.Storage;


namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly unsafe struct CachedAssemblyReference
{
    private readonly LocalAssemblyState _assemblyState;
    private readonly ILAssemblyReferenceCacheEntryRuntime* _cacheEntry;

    public string Name => _assemblyState.HashingResult.Strings.GetString(_cacheEntry->NameToken);

    public CachedAssemblyReference(LocalAssemblyState assemblyState, ILAssemblyReferenceCacheEntryRuntime* cacheEntry)
    {
        _assemblyState = assemblyState;
        _cacheEntry = cacheEntry;
    }
}
