/*
 * Represents an unmanaged pointer to an element type. Both name writers write the element's name
 * followed by '*', for example "System.Byte*".
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILPointerType : ILTypeWithElementType
    {
        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.Pointer;

        public ILPointerType(ILType elementType) : base(elementType) { }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Append("*");
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Write('*');
        }
    }
}
