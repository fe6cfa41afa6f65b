/*
 * Represents a single-dimensional, zero-based array. Its names are the element's name plus "[]",
 * so an Int32 array writes "System.Int32[]".
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILSZArrayType : ILTypeWithElementType
    {
        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.SZArray;

        public ILSZArrayType(ILType elementType) : base(elementType) { }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Append("[]");
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            // The brackets go in as two separate characters, giving the same sequence the string
            // writer appends.
            builder.Write('[');
            builder.Write(']');
        }
    }
}
