/*
 * Represents an instantiated generic type: the base's element type is the generic type that was
 * instantiated, and TypeArguments holds the arguments in signature order.
 */
using System.Reflection.Metadata;
using System.Collections.Immutable;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILGenericInstanceType : ILTypeWithElementType
    {
        public readonly ImmutableArray<ILType> TypeArguments;

        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.GenericTypeInstance;

        public ILGenericInstanceType(ILType elementType, ImmutableArray<ILType> typeArguments) : base(elementType)
        {
            TypeArguments = typeArguments;
        }
    }
}
