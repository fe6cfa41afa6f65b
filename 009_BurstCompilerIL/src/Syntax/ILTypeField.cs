using Mono.Cecil;

namespace Burst.Compiler.IL.Syntax
{
    public readonly struct ILTypeField
    {
        private readonly FieldDefinition _fieldDefinition;

        public string Name => _fieldDefinition.Name;

        public readonly ILType FieldType;

        public readonly ILCustomAttribute[] CustomAttributes;

        /// <summary>
        /// True if the field is static, False if is it not.
        /// </summary>
        public bool IsStatic => _fieldDefinition.IsStatic;

        /// <summary>
        /// Gets the offset of this field in its associated container structure.
        /// </summary>
        public int Offset => _fieldDefinition.Offset;

        /// <summary>
        /// True if the field is marshalled, otherwise False.
        /// </summary>
        public bool HasMarshalInfo => _fieldDefinition.HasMarshalInfo;

        /// <summary>
        /// Gets the marshall info for this field. Check <see cref="HasMarshalInfo"/>
        /// for null.
        /// </summary>
        public MarshalInfo MarshalInfo => _fieldDefinition.MarshalInfo;

        public ILTypeField(FieldDefinition field, GenericContext context, ILTypeSystem typeSystem)
        {
            _fieldDefinition = field;
            // The field type is resolved against the context, so a field declared as a generic
            // parameter takes the type argument of the instantiation being compiled.
            FieldType = typeSystem.CreateILType(context.Resolve(field.FieldType));

            // Cecil may allocate a collection just by reading CustomAttributes, so the flag is
            // checked first; a field without attributes then gets the shared empty array and never
            // null.
            if (field.HasCustomAttributes)
            {
                CustomAttributes = new ILCustomAttribute[field.CustomAttributes.Count];
                for (var i = 0; i < field.CustomAttributes.Count; i++)
                {
                    CustomAttributes[i] = new ILCustomAttribute(field.CustomAttributes[i], context, typeSystem);
                }
            }
            else
            {
                CustomAttributes = System.Array.Empty<ILCustomAttribute>();
            }
        }
    }
}
