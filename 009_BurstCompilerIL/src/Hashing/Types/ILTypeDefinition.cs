/*
 * Represents a type defined in the current metadata, identified by its handle. Its
 * SignatureTypeCode is the decoder's raw type-kind byte cast directly. Type names and assembly
 * names are not stored; each write asks the string writer to resolve them from the handle, so the
 * result depends on that writer's metadata.
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILTypeDefinition : ILType
    {
        private readonly IMetadataStringWriter _stringWriter;

        public readonly IMetadataHashWriter MetadataProvider;
        public readonly TypeDefinitionHandle Handle;

        public override SignatureTypeCode SignatureTypeCode { get; }

        public ILTypeDefinition(IMetadataStringWriter stringWriter, IMetadataHashWriter hashWriter, TypeDefinitionHandle handle, byte rawTypeKind)
        {
            SignatureTypeCode = (SignatureTypeCode) rawTypeKind;
            _stringWriter = stringWriter;

            MetadataProvider = hashWriter;
            Handle = handle;
        }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            _stringWriter.WriteTypeDefinitionTypeNameTo(Handle, builder);
        }

        internal override void WriteAssemblyNameTo(StringBuilder builder)
        {
            _stringWriter.WriteTypeDefinitionAssemblyNameTo(Handle, builder);
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            _stringWriter.WriteTypeDefinitionTypeNameTo(Handle, builder);
        }

        internal override void WriteAssemblyNameTo(Hash128Builder builder)
        {
            _stringWriter.WriteTypeDefinitionAssemblyNameTo(Handle, builder);
        }

        /// <summary>
        /// The standalone hash is the base data followed by whatever the hash writer records for
        /// this definition handle, not the name text written by the other methods.
        /// </summary>
        public override void WriteStandaloneTo(Hash128Builder builder)
        {
            base.WriteStandaloneTo(builder);
            MetadataProvider.WriteTypeDefinitionTo(Handle, builder);
        }
    }
}
