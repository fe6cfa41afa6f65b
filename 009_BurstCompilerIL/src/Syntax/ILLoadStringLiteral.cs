/*
 * Models a string literal load as an expression whose opcode is fixed to Ldstr, with the text
 * stored in Operand.
 */
using Burst.Compiler.IL.Graph;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Syntax
{
    public class ILLoadStringLiteral : ILExpression
    {
        public ILLoadStringLiteral(string text, ILType resultType, int argumentCount = 0)
            : base(OpCodes.Ldstr, resultType, argumentCount)
        {
            this.Operand = text;
        }

        public string Text
        {
            // The cast assumes Operand still holds a string, which both the constructor and the
            // setter ensure.
            get { return ((string)this.Operand); }
            set { this.Operand = value; }
        }
    }
}
