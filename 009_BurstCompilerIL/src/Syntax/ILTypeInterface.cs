/*
 * Pairs a Cecil interface implementation, kept public as is, with its interface type, which the
 * constructor resolves through the generic context and then converts to an ILType.
 */
using Mono.Cecil;

namespace Burst.Compiler.IL.Syntax
{
    public readonly struct ILTypeInterface
    {
        public readonly InterfaceImplementation InterfaceImplementation;
        public readonly ILType InterfaceType;

        public ILTypeInterface(InterfaceImplementation interfaceImplementation, GenericContext context, ILTypeSystem typeSystem)
        {
            InterfaceImplementation = interfaceImplementation;
            InterfaceType = typeSystem.CreateILType(context.Resolve(interfaceImplementation.InterfaceType));
        }
    }
}
