/*
 * Holds one referenced handle plus an optional constrained-type handle, which is null when none
 * applies. ToString shows only the referenced token, in unpadded hex.
 */
using System.Reflection.Metadata.Ecma335;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

internal readonly struct ReferencedTokenHandle
{
    public readonly CachedHandle ReferencedHandle;
    public readonly CachedHandle? ConstrainedType;

    public ReferencedTokenHandle(CachedHandle referencedHandle, CachedHandle? constrainedType)
    {
        ReferencedHandle = referencedHandle;
        ConstrainedType = constrainedType;
    }
    
    public override string ToString()
    {
        return $"0x{MetadataTokens.GetToken(ReferencedHandle.Handle):X}";
    }
}
