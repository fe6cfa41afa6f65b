/*
 * Represents an indirect load as an ILLoadBase node, passing the opcode, result type and single
 * operand through unchanged.
 */
using Burst.Compiler.IL.Graph;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Syntax
{
    public class ILLoadIndirect : ILLoadBase
    {
        public ILLoadIndirect(OpCode code, ILType resultType, ILExpression arg1)
            : base(code, resultType, arg1)
        {
        }
    }
}
