/*
 * Views a method-definition entry in the hashing result's cache, located at construction by the
 * handle's metadata token. Precomputed hashes, attributes and the visit flag are read straight
 * from the entry. The declaring type, the signature and the referenced-token collection are
 * resolved through the owning assembly state on each call. The view converts to CachedHandle and
 * can be cast back from one.
 */
using System;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Hashing.Storage;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly unsafe partial struct CachedMethodDefinition : IEquatable<CachedMethodDefinition>
{
    private readonly LocalAssemblyState _assemblyState;
    private readonly MethodDefinitionHandle _handle;
    private readonly ILMethodDefinitionCacheEntryRuntime* _cacheEntry;

    public bool ShouldVisit => _cacheEntry->ShouldVisit;
    public Hash128 Hash => _cacheEntry->Hash;
    public Hash128 NameHash => _cacheEntry->NameHash;
    public MethodAttributes Attributes => _cacheEntry->Attributes;
    public Hash128 MethodSignatureHash => _cacheEntry->MethodSignatureHash;
    /// <summary>
    /// The declaring type is stored as a token, turned back into a handle and looked up on every
    /// access rather than kept.
    /// </summary>
    public CachedTypeDefinition DeclaringType =>
        _assemblyState.GetTypeDefinition(MetadataTokens.Handle(_cacheEntry->DeclaringTypeToken));

    public CachedMethodDefinition(LocalAssemblyState assemblyState, MethodDefinitionHandle handle)
    {
        _assemblyState = assemblyState;
        _handle = handle;
        _cacheEntry = _assemblyState.HashingResult.FetchMethodDefinition(
            MetadataTokens.GetToken(_handle));
    }

    public MethodSignature<ILType> DecodeSignature(ILGenericContext genericContext)
    {
        var signature = _assemblyState.GetMethodSignature(
            _cacheEntry->MethodSignatureToken
        );

        // The stored signature is the open one; the caller's generic context fills in its generic
        // parameters.
        return genericContext.Resolve(in signature);
    }

    public ReferencedTokenHandleCollection GetReferencedTokens()
    {
        // The collection receives the entry's raw pointer and count, together with the assembly
        // state needed to interpret those tokens.
        return new ReferencedTokenHandleCollection(
            _assemblyState,
            _cacheEntry->ReferencedTokens,
            _cacheEntry->ReferencedTokensCount);
    }

    public override string ToString()
    {
        return $"0x{MetadataTokens.GetToken(_handle):X8} in assembly {_assemblyState}";
    }

    public override bool Equals(object obj)
    {
        return obj is CachedMethodDefinition other && Equals(other);
    }

    public static implicit operator CachedHandle(CachedMethodDefinition cachedMethodDefinition)
    {
        return new CachedHandle(cachedMethodDefinition._assemblyState, cachedMethodDefinition._handle);
    }

    public static explicit operator CachedMethodDefinition(CachedHandle cachedHandle)
    {
        return new CachedMethodDefinition(cachedHandle.AssemblyState, (MethodDefinitionHandle)cachedHandle.Handle);
    }
}
