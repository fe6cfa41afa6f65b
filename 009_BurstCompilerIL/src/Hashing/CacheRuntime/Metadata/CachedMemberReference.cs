/*
 * Reads a member-reference entry from the hashing result's cache, keyed by the handle's metadata
 * token. It resolves that entry to a method or field on its parent type. Resolution first maps the
 * parent token to a type definition plus a generic context through the assembly state, then asks
 * that type for the matching member. Signatures are stored as tokens and decoded on demand, with
 * the caller's generic context substituted in.
 */
using System.Collections.Immutable;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Hashing.Storage;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly unsafe struct CachedMemberReference
{
    private readonly LocalAssemblyState _assemblyState;
    private readonly MemberReferenceHandle _handle;
    private readonly ILMemberReferenceCacheEntryRuntime* _cacheEntry;
    
    public Hash128 NameHash => _cacheEntry->NameHash;
    
    public CachedMemberReference(LocalAssemblyState assemblyState, MemberReferenceHandle handle)
    {
        _assemblyState = assemblyState;
        _handle = handle;
        // The entry is fetched once here, and every member below reads through this pointer.
        _cacheEntry = assemblyState.HashingResult.FetchMemberReference(MetadataTokens.GetToken(handle));
    }

    public bool TryResolveMethod(
        ILGenericContext genericContext,
        out CachedMethodDefinition methodDefinition,
        out ILGenericContext methodGenericContext)
    {
        (CachedTypeDefinition type, methodGenericContext) = this.ResolveParent(genericContext);

        // The out generic context is the one ResolveParent produced for the parent type; the
        // method lookup on that type itself is given an empty context.
        return type.TryGetMethod(this, ILGenericContext.Empty, out methodDefinition);
    }

    public (CachedFieldDefinition, ILGenericContext) ResolveField(ILGenericContext genericContext)
    {
        var (type, typeGenericContext) = this.ResolveParent(genericContext);

        return (type.GetField(this), typeGenericContext);
    }

    public (CachedTypeDefinition, ILGenericContext) ResolveParent(ILGenericContext genericContext)
    {
        // The parent is stored as a raw token and turned back into a handle of whatever kind that
        // token encodes.
        var parentHandle = MetadataTokens.Handle(_cacheEntry->ParentToken);

        return _assemblyState.ResolveTypeDefinition(parentHandle, genericContext);
    }

    public ILGenericContext GetGenericContextFromParent(
        ILGenericContext genericContext)
    {
        var parentHandle = MetadataTokens.Handle(_cacheEntry->ParentToken);

        // Only a type-specification parent, such as a generic instantiation, carries type
        // arguments; any other parent kind yields an empty context.
        if (parentHandle.Kind != HandleKind.TypeSpecification)
        {
            return ILGenericContext.Empty;
        }

        var typeSpecification = _assemblyState.GetTypeSpecification(parentHandle);
        // The cast throws if the specification decodes to anything other than a generic instance
        // type.
        var type = (ILGenericInstanceType)typeSpecification.DecodeSignature(genericContext);

        // The parent's type arguments become the type-level generic arguments, and the
        // method-level arguments are left empty.
        return new ILGenericContext(type.TypeArguments, ImmutableArray<ILType>.Empty);
    }

    public MethodSignature<ILType> DecodeMethodSignature(ILGenericContext genericContext)
    {
        var signature = _assemblyState.GetMethodSignature(
            _cacheEntry->SignatureToken
        );

        return genericContext.Resolve(in signature);
    }

    /// <summary>
    /// The same SignatureToken serves both decoders; Kind tells whether it holds a method or a
    /// field signature.
    /// </summary>
    public ILType DecodeFieldSignature(ILGenericContext genericContext)
    {
        var type = _assemblyState.GetFieldSignature(
            _cacheEntry->SignatureToken
        );

        return genericContext.Resolve(type);
    }

    public MemberReferenceKind Kind => _cacheEntry->Kind;

    public override string ToString()
    {
        return $"0x{MetadataTokens.GetToken(_handle):X8} in assembly {_assemblyState.AssemblyName.Name}";
    }

    public static implicit operator CachedHandle(CachedMemberReference cachedMemberReference)
    {
        return new CachedHandle(cachedMemberReference._assemblyState, cachedMemberReference._handle);
    }

    public static explicit operator CachedMemberReference(CachedHandle cachedHandle)
    {
        return new CachedMemberReference(cachedHandle.AssemblyState, (MemberReferenceHandle)cachedHandle.Handle);
    }
}
