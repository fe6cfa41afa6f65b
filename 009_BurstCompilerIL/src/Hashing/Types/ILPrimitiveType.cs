/*
 * Represents a built-in primitive type named "System." followed by its type code.
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILPrimitiveType : ILType
    {
        private readonly string _typeName;

        public readonly IMetadataHashWriter MetadataProvider;
        public readonly PrimitiveTypeCode PrimitiveTypeCode;

        public override SignatureTypeCode SignatureTypeCode { get; }

        public ILPrimitiveType(IMetadataHashWriter metadataProvider, PrimitiveTypeCode primitiveTypeCode)
        {
            MetadataProvider = metadataProvider;
            // The cast keeps the numeric value, which lines up because PrimitiveTypeCode members
            // share their values with the matching SignatureTypeCode members.
            SignatureTypeCode = (SignatureTypeCode) primitiveTypeCode;
            PrimitiveTypeCode = primitiveTypeCode;

            // Built once from the enum member name, for example PrimitiveTypeCode.Int32 gives
            // "System.Int32"; both writers reuse this string.
            _typeName = string.Format("System.{0}", PrimitiveTypeCode);
        }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            builder.Append(_typeName);
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            builder.Write(_typeName);
        }
    }
}
