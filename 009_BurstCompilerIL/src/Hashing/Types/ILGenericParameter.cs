/*
 * Represents a generic type or method parameter by index, in the '!' and '!!' notation of IL
 * assembly text.
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Util;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILGenericParameter : ILType
    {
        public readonly ILGenericParameterType GenericParameterType;
        public readonly int Index;

        public override SignatureTypeCode SignatureTypeCode { get; }

        public ILGenericParameter(ILGenericParameterType genericParameterType, int index)
        {
            // Only the Type kind maps to TypeVariable; any other kind becomes MethodVariable.
            SignatureTypeCode = genericParameterType == ILGenericParameterType.Type
                ? SignatureTypeCode.TypeVariable
                : SignatureTypeCode.MethodVariable;

            GenericParameterType = genericParameterType;
            Index = index;
        }

        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            // One '!' marks a type parameter and two mark a method parameter, so method parameter
            // 1 writes "!!1".
            builder.Append('!');

            if (GenericParameterType == ILGenericParameterType.Method)
            {
                builder.Append('!');
            }

            builder.Append(Index);
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            builder.Write('!');

            if (GenericParameterType == ILGenericParameterType.Method)
            {
                builder.Write('!');
            }

            // The index goes in as decimal digit characters, so the hashed name matches the string
            // form written above.
            builder.WriteInt32AsString(Index);
        }

        public override void WriteStandaloneTo(Hash128Builder builder)
        {
            base.WriteStandaloneTo(builder);

            builder.Write('!');

            if (GenericParameterType == ILGenericParameterType.Method)
            {
                builder.Write('!');
            }

            // Unlike the name writers, the standalone hash writes Index through the builder's
            // integer overload, not as text.
            builder.Write(Index);
        }

        public override bool ContainsGenericParameters()
        {
            // Should always be true
            return true;
        }
    }
}
