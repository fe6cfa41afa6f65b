/*
 * Wraps a Cecil custom attribute with its attribute type, which the constructor resolves through
 * the generic context and then converts to an ILType once.
 */
using Mono.Cecil;

namespace Burst.Compiler.IL.Syntax
{
    public readonly struct ILCustomAttribute
    {
        private readonly CustomAttribute _customAttribute;
        public readonly ILType AttributeType;

        public ILCustomAttribute(CustomAttribute attribute, GenericContext context, ILTypeSystem typeSystem)
        {
            _customAttribute = attribute;
            AttributeType = typeSystem.CreateILType(context.Resolve(attribute.AttributeType));
        }
    }
}
