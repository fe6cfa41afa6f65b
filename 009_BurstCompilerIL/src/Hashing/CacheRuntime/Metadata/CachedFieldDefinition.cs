/*
 * Views a cached field-definition entry. The constructor decodes the field's stored signature
 * token through the assembly state. DecodeSignature then substitutes a caller's generic arguments
 * into that stored type. A CachedHandle can be cast to this view through the assembly state's
 * field-definition lookup.
 */
using System.Reflection;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Hashing.Storage;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly struct CachedFieldDefinition
{
    private readonly unsafe ILFieldDefinitionCacheEntryRuntime* _cacheEntry;
    private readonly ILType _type;
    
    public unsafe FieldAttributes Attributes => _cacheEntry->Attributes;

    public unsafe CachedFieldDefinition(LocalAssemblyState assemblyState, ILFieldDefinitionCacheEntryRuntime* cacheEntry)
    {
        _cacheEntry = cacheEntry;
        _type = assemblyState.GetFieldSignature(
            cacheEntry->FieldSignatureToken
        );
    }

    public ILType DecodeSignature(in ILGenericContext genericContext)
    {
        return genericContext.Resolve(_type);
    }

    public static explicit operator CachedFieldDefinition(CachedHandle cachedHandle)
    {
        return cachedHandle.AssemblyState.GetFieldDefinition(cachedHandle.Handle);
    }
}
