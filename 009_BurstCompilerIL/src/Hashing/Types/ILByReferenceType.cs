/*
 * Represents a managed reference to an element type. Both name writers write the element's name
 * and then '&', so a reference to Int32 writes "System.Int32&".
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILByReferenceType : ILTypeWithElementType
    {
        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.ByReference;

        public ILByReferenceType(ILType elementType) : base(elementType) { }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Append('&');
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Write('&');
        }
    }
}
