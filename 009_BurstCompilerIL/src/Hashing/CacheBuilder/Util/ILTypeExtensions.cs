/*
 * Decides whether an IL type is a managed, garbage-collected reference once modopt/modreq wrappers
 * are removed, and builds the "non-supported" checks on top of that. GC types count as unsupported
 * unless they are the Unity dispose sentinel, which is found by resolving the definition or
 * reference through the type's MetadataReader. Strings are also allowed as arguments.
 */
using System;
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheBuilder.Util
{
    internal static class ILTypeExtensions
    {
        public static bool IsGCType(this ILType type)
        {
            // Strip modifiers first, so a modreq-wrapped int[] is still classified as an array.
            type = type.GetTypeReferenceWithoutModOptReq();
            switch (type)
            {
                case ILArrayType _:
                case ILSZArrayType _:
                    return true;
                case ILByReferenceType _:
                case ILPointerType _:
                    return false;
                // A generic instance takes its GC-ness from its generic type, e.g. List<int> is GC
                // because List`1 is a class.
                case ILGenericInstanceType genericInstanceType:
                    return IsGCType(genericInstanceType.ElementType);
                default:
                {
                    if (type is ILTypeReference || type is ILTypeDefinition)
                    {
                        // For definitions and references the code's value is read as a
                        // SignatureTypeKind to tell class from value type; other kinds fall
                        // through.
                        var valueType = (SignatureTypeKind)type.SignatureTypeCode;
                        switch (valueType)
                        {
                            case SignatureTypeKind.Class:
                                return true;
                            case SignatureTypeKind.ValueType:
                                return false;
                        }
                    }

                    // Among the remaining codes only object and string are GC; primitives and
                    // everything else return false.
                    switch (type.SignatureTypeCode)
                    {
                        case SignatureTypeCode.Object:
                        case SignatureTypeCode.String:
                            return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Loops so nested wrappers unwrap fully, e.g. modopt(modreq(T)) becomes T.
        /// </summary>
        public static ILType GetTypeReferenceWithoutModOptReq(this ILType type)
        {
            while (type is ILModifiedType modifiedType)
                type = modifiedType.ElementType;

            return type;
        }

        public static bool IsNonSupportedGCType(this ILType type)
        {
            return type.IsGCType() && !(type.IsUnityDisposeSentinel());
        }

        private static bool IsUnityDisposeSentinel(this ILType type)
        {
            if (type is ILTypeDefinition typeDefinition)
            {
                // The cast throws InvalidCastException if the provider is of another type.
                var provider = (MetadataReaderMetadataProvider)typeDefinition.MetadataProvider;
                var reader = provider.MetadataReader;
                var definition = reader.GetTypeDefinition(typeDefinition.Handle);
                return definition.IsUnityDisposeSentinel(reader);
            }
            if (type is ILTypeReference typeReference)
            {
                var provider = (MetadataReaderMetadataProvider)typeReference.MetadataProvider;
                var reader = provider.MetadataReader;
                var definition = reader.GetTypeReference(typeReference.Handle);
                return definition.IsUnityDisposeSentinel(reader);
            }

            // Arrays, generic instances and modified types never count as the sentinel.
            return false;
        }

        public static bool IsNonSupportedArgumentGCType(this ILType type)
        {
            // A string parameter passes here, while a string return type is still rejected by
            // IsNonSupportedGCType.
            return type.IsNonSupportedGCType() && type.SignatureTypeCode != SignatureTypeCode.String;
        }
    }
}
