/*
 * Maps the IL type model onto cached type definitions held by a LocalHashCacheAssemblyStore. Each
 * helper casts the type's MetadataProvider to CacheMetadataProvider, asks the store for the
 * matching assembly state and looks up or wraps the type's handle there. Resolve dispatches on the
 * kind of ILType. Definitions and primitives are looked up directly, references are wrapped and
 * then resolved, and generic instances resolve their element type recursively and add a generic
 * context built from their type arguments. Any other kind throws InvalidOperationException.
 */
using System;
using System.Collections.Immutable;
using Burst.Compiler.IL.Hashing.CacheRuntime.Metadata;
using Burst.Compiler.IL.Hashing.Types;
using Mono.Cecil;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Util
{
    internal static class ILTypeExtensions
    {
        public static (CachedTypeDefinition, ILGenericContext) Resolve(
            this ILType ilType,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            switch (ilType)
            {
                case ILTypeDefinition ilTypeDefinition:
                    return (ilTypeDefinition.GetCachedTypeDefinition(assemblyStore), ILGenericContext.Empty);
                case ILTypeReference ilTypeReference:
                    return (ilTypeReference.GetCachedTypeReference(assemblyStore).Resolve(), ILGenericContext.Empty);
                case ILPrimitiveType ilPrimitiveType:
                    return (ilPrimitiveType.GetCachedTypeDefinition(assemblyStore), ILGenericContext.Empty);
                case ILGenericInstanceType ilGenericInstanceType:
                    // Only the element's definition is kept from the recursive call; the returned
                    // context carries this instance's type arguments and no method arguments.
                    return (ilGenericInstanceType.ElementType.Resolve(assemblyStore).Item1,
                        new ILGenericContext(ilGenericInstanceType.TypeArguments, ImmutableArray<ILType>.Empty));
            }

            throw new InvalidOperationException();
        }

        public static CachedTypeDefinition GetCachedTypeDefinition(
            this ILTypeDefinition ilTypeDefinition,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            // The cast throws InvalidCastException if the provider is not a CacheMetadataProvider;
            // the same holds for the primitive and reference helpers below.
            var cacheMetadataProvider = (CacheMetadataProvider)ilTypeDefinition.MetadataProvider;
            var assemblyState = assemblyStore.GetAssemblyState(cacheMetadataProvider.AssemblyState);
            
            return assemblyState.GetTypeDefinition(ilTypeDefinition.Handle);
        }

        public static CachedTypeDefinition GetCachedTypeDefinition(
            this ILPrimitiveType iLPrimitiveType,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            var cacheMetadataProvider = (CacheMetadataProvider)iLPrimitiveType.MetadataProvider;
            var assemblyState = assemblyStore.GetAssemblyState(cacheMetadataProvider.AssemblyState);
            
            return assemblyState.GetCachedPrimitiveType(iLPrimitiveType);
        }

        public static CachedTypeReference GetCachedTypeReference(
            this ILTypeReference ilTypeReference,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            var cacheMetadataProvider = (CacheMetadataProvider)ilTypeReference.MetadataProvider;
            var assemblyState = assemblyStore.GetAssemblyState(cacheMetadataProvider.AssemblyState);
            
            // Unlike the two lookups above, a reference is only wrapped here, and Resolve turns it
            // into a definition afterwards.
            return new CachedTypeReference(assemblyState, ilTypeReference.Handle);
        }
    }
}
