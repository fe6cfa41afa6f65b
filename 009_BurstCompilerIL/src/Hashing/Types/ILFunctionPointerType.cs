/*
 * Wraps a decoded method signature as a function pointer type. It reports generic parameters
 * exactly when the signature's ContainsGenericParameters helper does.
 */
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Util;

namespace Burst.Compiler.IL.Hashing.Types
{
    public sealed class ILFunctionPointerType : ILType
    {
        public readonly MethodSignature<ILType> Signature;

        public override SignatureTypeCode SignatureTypeCode => SignatureTypeCode.FunctionPointer;

        public ILFunctionPointerType(MethodSignature<ILType> signature)
        {
            Signature = signature;
        }

        public override bool ContainsGenericParameters()
        {
            return Signature.ContainsGenericParameters();
        }
    }
}
