/*
 * Represents a type with a required (modreq) or optional (modopt) custom modifier attached.
 * SignatureTypeCode reflects which kind it is.
 */
using System.Text;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILModifiedType : ILTypeWithElementType
    {
        public readonly ILType ModifierType;
        public readonly bool IsRequired;

        public override SignatureTypeCode SignatureTypeCode { get; }

        public ILModifiedType(ILType elementType, ILType modifierType, bool isRequired) : base(elementType)
        {
            SignatureTypeCode = isRequired ? SignatureTypeCode.RequiredModifier : SignatureTypeCode.OptionalModifier;
            ModifierType = modifierType;
            IsRequired = isRequired;
        }

        /// <summary>
        /// Writes the element name, a space, then "modreq(" or "modopt(" with the modifier's full
        /// WriteTo output, so modifier details beyond its bare type name can appear.
        /// </summary>
        internal override void WriteTypeNameTo(StringBuilder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Append(' ');
            builder.Append(IsRequired ? "modreq" : "modopt");
            builder.Append('(');
            ModifierType.WriteTo(builder);
            builder.Append(')');
        }

        internal override void WriteTypeNameTo(Hash128Builder builder)
        {
            ElementType.WriteTypeNameTo(builder);
            builder.Write(' ');
            builder.Write(IsRequired ? "modreq" : "modopt");
            builder.Write('(');
            ModifierType.WriteTo(builder);
            builder.Write(')');
        }

        /// <summary>
        /// The standalone hash adds the modifier's own standalone data and then the IsRequired
        /// flag, so a modreq and a modopt of the same modifier hash differently.
        /// </summary>
        public override void WriteStandaloneTo(Hash128Builder builder)
        {
            base.WriteStandaloneTo(builder);
            ModifierType.WriteStandaloneTo(builder);
            builder.Write(IsRequired);
        }
    }
}
