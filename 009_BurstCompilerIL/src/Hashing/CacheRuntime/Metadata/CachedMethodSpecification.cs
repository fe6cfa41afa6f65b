/*
 * Views a method-specification entry. Method gives the generic method being instantiated as an
 * untyped CachedHandle, and DecodeSignature yields the instantiation's type arguments with the
 * caller's generic context applied.
 */
using System.Collections.Immutable;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Hashing.Storage;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly unsafe struct CachedMethodSpecification
{
    private readonly LocalAssemblyState _assemblyState;
    private readonly ILMethodSpecificationCacheEntryRuntime* _cacheEntry;
    
    /// <summary>
    /// The method token may name either a definition or a member reference, so it is returned
    /// untyped for the caller to cast.
    /// </summary>
    public CachedHandle Method => new CachedHandle(_assemblyState, MetadataTokens.Handle(_cacheEntry->MethodToken));
    
    public CachedMethodSpecification(LocalAssemblyState assemblyState,
        MethodSpecificationHandle handle)
    {
        _assemblyState = assemblyState;
        _cacheEntry = assemblyState.HashingResult.FetchMethodSpecification(MetadataTokens.GetToken(handle));
    }

    public ImmutableArray<ILType> DecodeSignature(ILGenericContext genericContext)
    {
        var signature = _assemblyState.GetMethodSpecificationSignature(
            _cacheEntry->SignatureToken
        );

        return genericContext.Resolve(in signature);
    }

    public static explicit operator CachedMethodSpecification(CachedHandle cachedHandle)
    {
        return new CachedMethodSpecification(cachedHandle.AssemblyState, (MethodSpecificationHandle)cachedHandle.Handle);
    }
}
