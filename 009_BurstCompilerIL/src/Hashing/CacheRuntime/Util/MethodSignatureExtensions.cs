/*
 * Rewrites a method signature so that each type reference inside it is replaced by the type
 * definition it resolves to. Return and parameter types are walked recursively through composite
 * types. When a scan finds no references, the original signature is returned unchanged. Each
 * reference is resolved through the assembly store: first to its cached type reference, then to
 * that reference's definition.
 */
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Util;

internal static partial class MethodSignatureExtensions
{
    public static MethodSignature<ILType> ResolveReferences(this in MethodSignature<ILType> methodSignature,
        LocalHashCacheAssemblyStore assemblyStore)
    {
        // Returning the same signature when nothing needs resolving avoids rebuilding the
        // parameter array.
        if (!ContainsTypeReferences(in methodSignature))
        {
            return methodSignature;
        }

        // The header, required parameter count and generic parameter count carry over unchanged;
        // only the types are rewritten.
        return new MethodSignature<ILType>(
            methodSignature.Header,
            ResolveReferences(methodSignature.ReturnType, assemblyStore),
            methodSignature.RequiredParameterCount,
            methodSignature.GenericParameterCount,
            ResolveReferences(methodSignature.ParameterTypes, assemblyStore)
        );
    }

    private static ImmutableArray<ILType> ResolveReferences(ImmutableArray<ILType> types,
        LocalHashCacheAssemblyStore assemblyStore)
    {
        // Elements are rebuilt in input order, so parameter positions are preserved; an empty
        // input gives an empty array.
        var builder = ImmutableArray.CreateBuilder<ILType>();

        foreach (var type in types)
        {
            builder.Add(ResolveReferences(type, assemblyStore));
        }

        return builder.ToImmutable();
    }

    private static ILType ResolveReferences(ILType type, LocalHashCacheAssemblyStore assemblyStore)
    {
        // Parts free of references are returned as they are, which cuts the recursion short.
        if (!ContainsTypeReferences(type))
        {
            return type;
        }

        switch (type)
        {
            case ILTypeReference typeReference:
                var cachedTypeReference = typeReference.GetCachedTypeReference(assemblyStore);
                var cachedTypeDefinition = cachedTypeReference.Resolve();
                // The reference's signature type code is carried over to the definition it
                // resolves to.
                return cachedTypeDefinition.GetILTypeDefinition((byte)typeReference.SignatureTypeCode);

            // Composite types are rebuilt from resolved parts; here both the open generic type and
            // each type argument are resolved.
            case ILGenericInstanceType genericInstanceType:
                return new ILGenericInstanceType(
                    ResolveReferences(genericInstanceType.ElementType, assemblyStore),
                    ResolveReferences(genericInstanceType.TypeArguments, assemblyStore)
                );

            case ILArrayType arrayType:
                return new ILArrayType(
                    ResolveReferences(arrayType.ElementType, assemblyStore),
                    in arrayType.Shape
                );

            case ILByReferenceType byReferenceType:
                return new ILByReferenceType(
                    ResolveReferences(byReferenceType.ElementType, assemblyStore)
                );

            // Both the modified type and its modifier may be references, and IsRequired keeps the
            // required-versus-optional distinction.
            case ILModifiedType modifiedType:
                return new ILModifiedType(
                    ResolveReferences(modifiedType.ElementType, assemblyStore),
                    ResolveReferences(modifiedType.ModifierType, assemblyStore),
                    modifiedType.IsRequired
                );
            
            case ILPointerType pointerType:
                return new ILPointerType(
                    ResolveReferences(pointerType.ElementType, assemblyStore)
                );
            
            case ILSZArrayType szArrayType:
                return new ILSZArrayType(ResolveReferences(szArrayType.ElementType, assemblyStore));

            // Function pointers recurse into the whole-signature overload, so their nested
            // signatures go through the same check and rebuild.
            case ILFunctionPointerType functionPointerType:
                return new ILFunctionPointerType(
                    ResolveReferences(in functionPointerType.Signature, assemblyStore)
                );
        }

        // Kinds not matched above fall through and are returned as they are.
        return type;
    }

    /// <summary>
    /// Stops at the first return or parameter type that contains a reference.
    /// </summary>
    private static bool ContainsTypeReferences(in MethodSignature<ILType> methodSignature)
    {
        if (ContainsTypeReferences(methodSignature.ReturnType))
        {
            return true;
        }

        foreach (var parameterType in methodSignature.ParameterTypes)
        {
            if (ContainsTypeReferences(parameterType))
            {
                return true;
            }
        }

        return false;
    }
}
