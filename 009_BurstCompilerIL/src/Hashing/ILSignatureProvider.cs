/*
 * Turns metadata signature blobs into ILType objects by implementing the ISignatureTypeProvider
 * callbacks that a SignatureDecoder calls. Pointer, by-reference, single-dimension array,
 * primitive, type-definition and type-reference results are stored in concurrent dictionaries, so
 * an equal key returns the instance stored first. Arrays with a shape, function pointers, generic
 * instances and modified types get a new object on every call. Generic parameters are mapped
 * through the caller's ILGenericContext. Pinned types and type specifications throw
 * NotSupportedException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing
{
    public sealed class ILSignatureProvider : ISignatureTypeProvider<ILType, ILGenericContext>
    {
        /// <summary>
        /// The hash writer and string writer are passed unchanged to every primitive,
        /// type-definition and type-reference object this provider creates.
        /// </summary>
        private readonly IMetadataHashWriter _hashWriter;
        private readonly IMetadataStringWriter _stringWriter;

        private readonly ConcurrentDictionary<ILType, ILPointerType> _cachedPointerTypes;
        /// <summary>
        /// The factory is held in a field so each GetOrAdd call reuses one delegate instead of
        /// converting the method group again; the other callback fields follow the same pattern.
        /// </summary>
        private readonly Func<ILType, ILPointerType> _getPointerTypeCallback;

        private readonly ConcurrentDictionary<ILType, ILByReferenceType> _cachedByReferenceTypes;
        private readonly Func<ILType, ILByReferenceType> _getByReferenceTypeCallback;

        private readonly ConcurrentDictionary<ILType, ILSZArrayType> _cachedSZArrayTypes;
        private readonly Func<ILType, ILSZArrayType> _getSZArrayTypeCallback;

        private readonly ConcurrentDictionary<PrimitiveTypeCode, ILPrimitiveType> _cachedPrimitiveTypes;
        private readonly Func<PrimitiveTypeCode, ILPrimitiveType> _getPrimitiveTypeCallback;

        /// <summary>
        /// Keyed by handle plus raw type kind; TypeDefinitionKey decides which of the two take part
        /// in equality.
        /// </summary>
        private readonly ConcurrentDictionary<TypeDefinitionKey, ILTypeDefinition> _cachedTypeDefinitions;
        private readonly Func<TypeDefinitionKey, ILTypeDefinition> _getTypeDefinitionCallback;

        private readonly ConcurrentDictionary<TypeReferenceKey, ILTypeReference> _cachedTypeReferences;
        private readonly Func<TypeReferenceKey, ILTypeReference> _getTypeReferenceCallback;

        public ILSignatureProvider(IMetadataHashWriter hashWriter, IMetadataStringWriter stringWriter)
        {
            _hashWriter = hashWriter;
            _stringWriter = stringWriter;

            _cachedPointerTypes = new ConcurrentDictionary<ILType, ILPointerType>();
            _getPointerTypeCallback = GetPointerTypeImpl;

            _cachedByReferenceTypes = new ConcurrentDictionary<ILType, ILByReferenceType>();
            _getByReferenceTypeCallback = GetByReferenceTypeImpl;

            _cachedSZArrayTypes = new ConcurrentDictionary<ILType, ILSZArrayType>();
            _getSZArrayTypeCallback = GetSZArrayTypeImpl;

            _cachedPrimitiveTypes = new ConcurrentDictionary<PrimitiveTypeCode, ILPrimitiveType>();
            _getPrimitiveTypeCallback = GetPrimitiveTypeImpl;

            _cachedTypeDefinitions = new ConcurrentDictionary<TypeDefinitionKey, ILTypeDefinition>();
            _getTypeDefinitionCallback = GetTypeFromDefinitionImpl;

            _cachedTypeReferences = new ConcurrentDictionary<TypeReferenceKey, ILTypeReference>();
            _getTypeReferenceCallback = GetTypeFromReferenceImpl;
        }

        /// <summary>
        /// Multidimensional arrays are not cached, so each call yields a new ILArrayType; the shape
        /// struct is passed by readonly reference.
        /// </summary>
        public ILType GetArrayType(ILType elementType, ArrayShape shape)
        {
            return new ILArrayType(elementType, in shape);
        }

        public ILType GetByReferenceType(ILType elementType)
        {
            return _cachedByReferenceTypes.GetOrAdd(elementType, _getByReferenceTypeCallback);
        }

        private ILByReferenceType GetByReferenceTypeImpl(ILType elementType)
        {
            return new ILByReferenceType(elementType);
        }

        public ILType GetFunctionPointerType(MethodSignature<ILType> signature)
        {
            return new ILFunctionPointerType(signature);
        }

        /// <summary>
        /// Not cached: each decoded instantiation becomes its own object, even when the generic
        /// type and arguments repeat.
        /// </summary>
        public ILType GetGenericInstantiation(ILType genericType, ImmutableArray<ILType> typeArguments)
        {
            return new ILGenericInstanceType(genericType, typeArguments);
        }

        /// <summary>
        /// The ILGenericParameter is built only as the lookup key; the context's Resolve decides
        /// which type comes back for that index.
        /// </summary>
        public ILType GetGenericMethodParameter(ILGenericContext genericContext, int index)
        {
            var key = new ILGenericParameter(ILGenericParameterType.Method, index);
            return genericContext.Resolve(key);
        }

        public ILType GetGenericTypeParameter(ILGenericContext genericContext, int index)
        {
            var key = new ILGenericParameter(ILGenericParameterType.Type, index);
            return genericContext.Resolve(key);
        }

        /// <summary>
        /// ILModifiedType takes the unmodified type first and the modifier second, the reverse of
        /// this interface's parameter order.
        /// </summary>
        public ILType GetModifiedType(ILType modifier, ILType unmodifiedType, bool isRequired)
        {
            return new ILModifiedType(unmodifiedType, modifier, isRequired);
        }

        /// <summary>
        /// Pinned locals are not handled; decoding any signature that contains one throws.
        /// </summary>
        public ILType GetPinnedType(ILType elementType)
        {
            throw new NotSupportedException();
        }

        public ILType GetPointerType(ILType elementType)
        {
            return _cachedPointerTypes.GetOrAdd(elementType, _getPointerTypeCallback);
        }

        private ILPointerType GetPointerTypeImpl(ILType elementType)
        {
            return new ILPointerType(elementType);
        }

        /// <summary>
        /// Cached per type code, so for example every Int32 in any decoded signature maps to the
        /// same ILPrimitiveType.
        /// </summary>
        public ILType GetPrimitiveType(PrimitiveTypeCode typeCode)
        {
            return _cachedPrimitiveTypes.GetOrAdd(typeCode, _getPrimitiveTypeCallback);
        }

        private ILPrimitiveType GetPrimitiveTypeImpl(PrimitiveTypeCode typeCode)
        {
            return new ILPrimitiveType(_hashWriter, typeCode);
        }

        public ILType GetSZArrayType(ILType elementType)
        {
            return _cachedSZArrayTypes.GetOrAdd(elementType, _getSZArrayTypeCallback);
        }

        private ILSZArrayType GetSZArrayTypeImpl(ILType elementType)
        {
            return new ILSZArrayType(elementType);
        }

        /// <summary>
        /// On a cache miss the factory builds an ILTypeDefinition that later writes its names and
        /// hash data through the shared writers.
        /// </summary>
        public ILType GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind)
        {
            var key = new TypeDefinitionKey(handle, rawTypeKind);
            return _cachedTypeDefinitions.GetOrAdd(key, _getTypeDefinitionCallback);
        }

        private ILTypeDefinition GetTypeFromDefinitionImpl(TypeDefinitionKey key)
        {
            return new ILTypeDefinition(_stringWriter, _hashWriter, key.Handle, key.RawTypeKind);
        }

        public ILType GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind)
        {
            var key = new TypeReferenceKey(handle, rawTypeKind);
            return _cachedTypeReferences.GetOrAdd(key, _getTypeReferenceCallback);
        }

        private ILTypeReference GetTypeFromReferenceImpl(TypeReferenceKey key)
        {
            return new ILTypeReference(_stringWriter, _hashWriter, key.Handle, key.RawTypeKind);
        }

        /// <summary>
        /// Type specifications are not decoded; any signature that refers to one throws
        /// NotSupportedException.
        /// </summary>
        public ILType GetTypeFromSpecification(MetadataReader reader, ILGenericContext genericContext, TypeSpecificationHandle handle, byte rawTypeKind)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cache key for type definitions; Equals compares only Handle, so two keys with the same
        /// handle and different RawTypeKind compare equal.
        /// </summary>
        private readonly struct TypeDefinitionKey : IEquatable<TypeDefinitionKey>
        {
            public readonly TypeDefinitionHandle Handle;
            public readonly byte RawTypeKind;

            public TypeDefinitionKey(TypeDefinitionHandle handle, byte rawTypeKind)
            {
                Handle = handle;
                RawTypeKind = rawTypeKind;
            }

            public override bool Equals(object obj)
            {
                return obj is TypeDefinitionKey key && Equals(key);
            }

            public bool Equals(TypeDefinitionKey other)
            {
                return Handle == other.Handle;
            }
        }

        /// <summary>
        /// Cache key for type references; like TypeDefinitionKey, its Equals compares only Handle
        /// and ignores RawTypeKind.
        /// </summary>
        private readonly struct TypeReferenceKey : IEquatable<TypeReferenceKey>
        {
            public readonly TypeReferenceHandle Handle;
            public readonly byte RawTypeKind;

            public TypeReferenceKey(TypeReferenceHandle handle, byte rawTypeKind)
            {
                Handle = handle;
                RawTypeKind = rawTypeKind;
            }

            public override bool Equals(object obj)
            {
                return obj is TypeReferenceKey key && Equals(key);
            }

            public bool Equals(TypeReferenceKey other)
            {
                return Handle == other.Handle;
            }
        }
    }
}
