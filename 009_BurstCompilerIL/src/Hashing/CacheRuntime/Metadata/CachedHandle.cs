/*
 * Pairs a metadata handle with the assembly state it belongs to, so that handles from different
 * assemblies stay distinct. The typed cached views convert to this pair and back.
 */
using System;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;

public readonly struct CachedHandle : IEquatable<CachedHandle>
{
    public readonly LocalAssemblyState AssemblyState;
    public readonly Handle Handle;

    public CachedHandle(LocalAssemblyState assemblyState, Handle handle)
    {
        AssemblyState = assemblyState;
        Handle = handle;
    }

    public bool Equals(CachedHandle other)
    {
        // Both parts must match, because the same token in two assemblies names different items.
        return AssemblyState == other.AssemblyState && Handle == other.Handle;
    }

    public override bool Equals(object obj)
    {
        return obj is CachedHandle other && Equals(other);
    }

    public override string ToString()
    {
        // Formats the token as eight hex digits. For example, the first method-definition row
        // prints as 0x06000001, followed by the assembly name.
        return $"0x{MetadataTokens.GetToken(Handle):X8} in {AssemblyState.AssemblyName}";
    }

    public static bool operator ==(in CachedHandle left, in CachedHandle right)
    {
        return left.Equals(right);
    }
    
    public static bool operator !=(in CachedHandle left, in CachedHandle right)
    {
        return !left.Equals(right);
    }
}
