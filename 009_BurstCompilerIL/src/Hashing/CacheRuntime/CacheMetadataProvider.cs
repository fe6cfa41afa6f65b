/*
 * Supplies names and hashes for the types of one assembly from its precomputed hashing results,
 * without resolving any other assembly. The string writer builds names from raw metadata tokens: a
 * referenced type is qualified by a cached parent token, and a defined type by this assembly's
 * name. The hash writer copies hashes from cached per-type entries. The Hash128Builder overloads
 * of the string writer throw instead of writing anything.
 */
using System;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Text;

using Burst.Compiler.IL.Hashing.Storage;
using Burst.Compiler.IL.Hashing.Types;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    public sealed class CacheMetadataProvider : IMetadataStringWriter, IMetadataHashWriter
    {
        public readonly AssemblyState AssemblyState;

        /// <summary>
        /// The cache is taken from the given state's HashingResult, so token lookups and the
        /// assembly name both describe the same assembly.
        /// </summary>
        public CacheMetadataProvider(AssemblyState assemblyState)
        {
            AssemblyState = assemblyState;
            _cache  = assemblyState.HashingResult;
        }

        private readonly ILHashingResultRuntime _cache;

        // IMetadataStringWriter
        void IMetadataStringWriter.WriteTypeReferenceTypeNameTo(TypeReferenceHandle handle, StringBuilder builder)
        {
            // We can't resolve this as that would resolve the *other* assembly with no way to find the unresolved source.
            builder.Append($"0x{MetadataTokens.GetToken(handle):X8}");
        }

        /// <summary>
        /// The cached entry is read by ref through the returned pointer, so the struct is not
        /// copied. Its Parent value is written in 8-digit uppercase hex after a colon.
        /// </summary>
        unsafe void IMetadataStringWriter.WriteTypeReferenceAssemblyNameTo(TypeReferenceHandle handle, StringBuilder builder)
        {
            ref var state = ref *_cache.FetchTypeReference(MetadataTokens.GetToken(handle));
            builder.Append($":0x{state.Parent:X8}");
        }

        void IMetadataStringWriter.WriteTypeDefinitionTypeNameTo(TypeDefinitionHandle handle, StringBuilder builder)
        {
            // The full token holds the table number and the row, so names stay distinct across
            // tables; for example, TypeDef row 3 gives "0x02000003".
            builder.Append($"0x{MetadataTokens.GetToken(handle):X8}");
        }

        void IMetadataStringWriter.WriteTypeDefinitionAssemblyNameTo(TypeDefinitionHandle handle, StringBuilder builder)
        {
            // Defined types belong to this assembly, so its simple name follows the token, giving
            // "<token>:<assembly name>".
            builder.Append(':');
            builder.Append(AssemblyState.AssemblyName.AssemblyNameReference.Name);
        }

        void IMetadataStringWriter.WriteTypeReferenceTypeNameTo(TypeReferenceHandle handle, Hash128Builder builder)
        {
            // Hash input is not built through this interface; IMetadataHashWriter is the path that
            // feeds Hash128Builder.
            throw new NotSupportedException();
        }

        void IMetadataStringWriter.WriteTypeReferenceAssemblyNameTo(TypeReferenceHandle handle, Hash128Builder builder)
        {
            throw new NotSupportedException();
        }

        void IMetadataStringWriter.WriteTypeDefinitionTypeNameTo(TypeDefinitionHandle handle, Hash128Builder builder)
        {
            throw new NotSupportedException();
        }

        void IMetadataStringWriter.WriteTypeDefinitionAssemblyNameTo(TypeDefinitionHandle handle, Hash128Builder builder)
        {
            throw new NotSupportedException();
        }

        // IMetadataHashWriter
        unsafe void IMetadataHashWriter.WriteTypeReferenceTo(TypeReferenceHandle handle, Hash128Builder builder)
        {
            ref var state = ref *_cache.FetchTypeReference(MetadataTokens.GetToken(handle));

            // A type reference contributes its cached fully qualified name hash, not its token.
            var typeNameHash = state.FullyQualifiedNameHash;

            typeNameHash.WriteTo(builder);
        }

        unsafe void IMetadataHashWriter.WriteTypeDefinitionTo(TypeDefinitionHandle handle, Hash128Builder builder)
        {
            ref var state = ref *_cache.FetchTypeDefinition(MetadataTokens.GetToken(handle));

            // A type definition contributes only its cached NameHash.
            state.NameHash.WriteTo(builder);
        }
    }
}
