/*
 * Builds an ILGenericContext for a Cecil method reference. Type arguments come from the declaring
 * type when, after GetTypeReferenceForPointerOrReference, it is a GenericInstanceType. Method
 * arguments come from the reference itself when it is a GenericInstanceMethod. Each argument is
 * converted with ToILType against the store, and either half is left empty when its source is not
 * generic.
 */
using System;
using System.Collections.Immutable;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Hashing.Types;
using Mono.Cecil;
using Mono.Collections.Generic;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Util
{
    internal static class MethodReferenceExtensions
    {
        public static ILGenericContext CreateGenericContext(
            this MethodReference methodReference,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            if (methodReference == null) throw new ArgumentNullException(nameof(methodReference));
            
            var referenceType = methodReference.DeclaringType.GetTypeReferenceForPointerOrReference();
            GenericInstanceType genericInstanceType = referenceType as GenericInstanceType;
            GenericInstanceMethod genericInstanceMethod = methodReference as GenericInstanceMethod;
            
            // When neither the type nor the method is generic, the shared Empty context is
            // returned instead of allocating one.
            if (genericInstanceType == null && genericInstanceMethod == null)
            {
                return ILGenericContext.Empty;
            }

            return new ILGenericContext(
                genericInstanceType != null
                    ? genericInstanceType.GenericArguments.ToILTypes(assemblyStore)
                    : ImmutableArray<ILType>.Empty,
                genericInstanceMethod != null
                    ? genericInstanceMethod.GenericArguments.ToILTypes(assemblyStore)
                    : ImmutableArray<ILType>.Empty
            );
        }

        private static ImmutableArray<ILType> ToILTypes(
            this Collection<TypeReference> types,
            LocalHashCacheAssemblyStore assemblyStore
        )
        {
            // Capacity is set to the exact count because MoveToImmutable throws unless the builder
            // holds exactly that many items.
            var builder = ImmutableArray.CreateBuilder<ILType>(types.Count);

            foreach (var type in types)
            {
                builder.Add(type.ToILType(assemblyStore));
            }
            
            return builder.MoveToImmutable();
        }
    }
}
