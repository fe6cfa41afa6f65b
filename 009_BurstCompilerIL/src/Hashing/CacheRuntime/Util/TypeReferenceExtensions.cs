/*
 * Converts Mono.Cecil type references into the ILType model used by the hash cache. Composite
 * Cecil types are converted recursively: arrays, by-refs, generic instances, modifiers and
 * pointers. Generic parameters keep only their owner kind and position. Leaf types are built by
 * the signature provider of the assembly that defines them, found in the store by assembly full
 * name. A leaf must be a primitive, a type definition or a TypeRef token, otherwise
 * InvalidOperationException is thrown.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Hashing.Types;
using Mono.Cecil;
using Mono.Collections.Generic;

namespace Burst.Compiler.IL.Hashing.CacheRuntime.Util;

internal static class TypeReferenceExtensions
{
    public static ILType ToILType(this TypeReference typeReference, LocalHashCacheAssemblyStore assemblyStore)
    {
        switch (typeReference)
        {
            // Order matters: multidimensional or bounded arrays are caught here, and the general
            // ArrayType case below is left for single-dimension zero-based vectors.
            case ArrayType arrayType when !arrayType.IsVector:
                var type = arrayType.ElementType.ToILType(assemblyStore);
                var arrayShape = arrayType.Dimensions.ToArrayShape();

                return new ILArrayType(type, in arrayShape);

            case ArrayType arrayType:
                return new ILSZArrayType(arrayType.ElementType.ToILType(assemblyStore));

            case ByReferenceType byReferenceType:
                return new ILByReferenceType(byReferenceType.ElementType.ToILType(assemblyStore));

            case GenericInstanceType genericInstanceType:
                return new ILGenericInstanceType(
                    genericInstanceType.ElementType.ToILType(assemblyStore),
                    genericInstanceType.GenericArguments
                        .Select((x) => x.ToILType(assemblyStore))
                        .ToImmutableArray());

            // Generic parameters are not resolved; only their owner kind, type or method, and
            // their index are kept, so a generic context can substitute them.
            case GenericParameter genericParameter:
                return new ILGenericParameter(
                    genericParameter.Type.ToILGenericParameterType(),
                    genericParameter.Position);

            case OptionalModifierType optionalModifierType:
                return new ILModifiedType(
                    optionalModifierType.ElementType.ToILType(assemblyStore),
                    optionalModifierType.ModifierType.ToILType(assemblyStore),
                    false);

            case RequiredModifierType requiredModifierType:
                return new ILModifiedType(
                    requiredModifierType.ElementType.ToILType(assemblyStore),
                    requiredModifierType.ModifierType.ToILType(assemblyStore),
                    true);

            case PointerType pointerType:
                return new ILPointerType(
                    pointerType.ElementType.ToILType(assemblyStore)
                );

            default:
                // Primitives are tested first, and Cecil's MetadataType value is cast straight to
                // PrimitiveTypeCode, since both follow the ECMA element-type codes.
                if (typeReference.IsPrimitive)
                {
                    var state = GetAssemblyState(typeReference, assemblyStore);

                    return state.SignatureProvider.GetPrimitiveType((PrimitiveTypeCode)typeReference.MetadataType);
                }
                else if (typeReference is TypeDefinition definition)
                {
                    var state = GetAssemblyState(typeReference, assemblyStore);

                    // The definition's row id becomes a TypeDefinitionHandle in the defining
                    // assembly, and MetadataType is passed as the raw type-kind byte.
                    return state.SignatureProvider.GetTypeFromDefinition(
                        null,
                        MetadataTokens.TypeDefinitionHandle((int)definition.MetadataToken.RID),
                        (byte)definition.MetadataType);
                }
                else
                {
                    // Only TypeRef tokens can become a TypeReferenceHandle; any other token kind
                    // reaching here throws.
                    if (typeReference.MetadataToken.TokenType != TokenType.TypeRef)
                    {
                        throw new InvalidOperationException();
                    }

                    var state = GetAssemblyState(typeReference, assemblyStore);

                    return state.SignatureProvider.GetTypeFromReference(
                        null,
                        MetadataTokens.TypeReferenceHandle((int)typeReference.MetadataToken.RID),
                        (byte)typeReference.MetadataType);
                }
        }
    }

    private static LocalAssemblyState GetAssemblyState(TypeReference typeReference,
        LocalHashCacheAssemblyStore assemblyStore)
    {
        // The owning assembly is located by the full name of the type's module's assembly, so the
        // store must hold a state under that name.
        var definingAssemblyName = typeReference.Module.Assembly.FullName;

        return assemblyStore.GetAssemblyState(definingAssemblyName);
    }

    /// <summary>
    /// Builds the lists of sizes and lower bounds from Cecil's dimensions, while the rank counts
    /// every dimension.
    /// </summary>
    private static ArrayShape ToArrayShape(this Collection<ArrayDimension> arrayDimensions)
    {
        var loBounds = ImmutableArray.CreateBuilder<int>();
        var hiBounds = ImmutableArray.CreateBuilder<int>();

        foreach (var dimension in arrayDimensions)
        {
            if (!dimension.IsSized)
            {
                // Stops at the first unsized dimension, since an ArrayShape records sizes only for
                // a leading run of dimensions.
                break;
            }

            // Example: bounds 1...5 add lower bound 1 and size 5 - 1 + 1 = 5, while a dimension
            // with only upper bound 9 adds size 10 and no lower bound.
            if (dimension.LowerBound.HasValue)
            {
                loBounds.Add(dimension.LowerBound.Value);
            }

            if (dimension.UpperBound.HasValue)
            {
                // ArrayShape takes sizes, so the inclusive upper bound becomes a length.
                hiBounds.Add(dimension.UpperBound.Value - dimension.LowerBound.GetValueOrDefault() + 1);
            }
        }

        // The rank covers all dimensions, not only the sized ones; for example, int[,] with two
        // unsized dimensions gives rank 2 and no sizes.
        return new ArrayShape(arrayDimensions.Count, hiBounds.ToImmutable(), loBounds.ToImmutable());
    }

    /// <summary>
    /// Maps Cecil's generic-parameter owner kind onto the IL model's owner kind; any other value
    /// throws InvalidOperationException.
    /// </summary>
    private static ILGenericParameterType ToILGenericParameterType(
        this GenericParameterType genericParameterType) =>
        genericParameterType switch
        {
            GenericParameterType.Type => ILGenericParameterType.Type,
            GenericParameterType.Method => ILGenericParameterType.Method,
            _ => throw new InvalidOperationException()
        };
}
