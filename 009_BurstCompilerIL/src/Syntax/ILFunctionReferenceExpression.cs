/*
 * Base for call expressions: adds the referenced function, its resolved form and a tail-call flag
 * to the opcode, result type and argument count kept by the base expression.
 */
namespace Burst.Compiler.IL.Syntax
{
    /// <summary>
    /// A call to another function.
    /// </summary>
    public abstract class ILFunctionReferenceExpression : ILExpression
    {
        protected ILFunctionReferenceExpression(Mono.Cecil.Cil.OpCode code, ILType resultType, int argCount) : base(code, resultType, argCount)
        {
        }

        public ILFunctionReference FunctionReference { get; set; }

        public ILFunction Function { get; internal set; }

        public bool IsTailCall { get; set; }
    }
}
