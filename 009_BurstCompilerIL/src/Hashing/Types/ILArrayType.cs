/*
 * Represents a multidimensional array type: the base class holds the element type, and Shape holds
 * the decoded rank, sizes and lower bounds.
 */
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILArrayType : ILTypeWithElementType
    {
        public readonly ArrayShape Shape;

        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.Array;

        public ILArrayType(ILType elementType, in ArrayShape shape) : base(elementType)
        {
            Shape = shape;
        }
    }
}
