/*
 * Answers structural questions about IL expression trees. IsUsedByThrow climbs from an instruction
 * through each user's parent until it reaches a throw, and reports that throw.
 * ContainsManagedOrUnsupported walks an instruction and its arguments depth-first, asking
 * IsManagedOrUnsupported at each node; that check flags a fixed set of opcodes and calls marked
 * managed-tainted.
 */
using Burst.Compiler.IL.Graph;
using Burst.Compiler.IL.Helpers;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Syntax
{
    public static class ILInstructionExtensions
    {
        public static bool IsUsedByThrow(this ILInstruction inst, out ILThrow throwInstruction)
        {
            // Cleared first so that a false result leaves the out value null, even after recursive
            // calls that fail.
            throwInstruction = null;
            if (inst is ILThrow evaluatedThrowInst)
            {
                throwInstruction = evaluatedThrowInst;
                return true;
            }

            if (inst is ILExpression evaluatedInstruction)
            {
                // One user path that reaches a throw is enough: a value whose user's parent is a
                // throw returns that throw at the second level of recursion.
                foreach (var arg in evaluatedInstruction.Users)
                {
                    if (arg.Parent.IsUsedByThrow(out throwInstruction))
                        return true;
                }
            }
            return false;
        }

        public static bool ContainsManagedOrUnsupported(this ILInstruction inst)
        {
            if (IsManagedOrUnsupported(inst))
                return true;

            // Stops at the first flagged argument, so no further subtrees are visited once a match
            // is found.
            foreach (var arg in inst.Arguments)
            {
                if (arg.ContainsManagedOrUnsupported())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsManagedOrUnsupported(this ILInstruction inst)
        {
            // These opcodes are rejected outright: boxing, casts and type tests, array creation
            // and element stores, exception-handler exits, function pointers, typed references and
            // instruction prefixes.
            switch (inst.Code)
            {
                case Code.Break:
                case Code.Jmp:
                case Code.Cpobj:
                case Code.Castclass:
                case Code.Isinst:
                case Code.Unbox:
                case Code.Box:
                case Code.Newarr:
                case Code.Stelem_I:
                case Code.Stelem_I1:
                case Code.Stelem_I2:
                case Code.Stelem_I4:
                case Code.Stelem_I8:
                case Code.Stelem_R4:
                case Code.Stelem_R8:
                case Code.Stelem_Ref:
                case Code.Stelem_Any:
                case Code.Unbox_Any:
                case Code.Refanyval:
                case Code.Ckfinite:
                case Code.Mkrefany:
                case Code.Ldtoken:
                case Code.Endfinally:
                case Code.Leave:
                case Code.Leave_S:
                case Code.Arglist:
                case Code.Ldftn:
                case Code.Ldvirtftn:
                case Code.Endfilter:
                case Code.Unaligned:
                case Code.Volatile:
                case Code.Tail:
                case Code.Constrained:
                case Code.Rethrow:
                case Code.Refanytype:
                case Code.Readonly:
                    return true;
            }

            // Any other opcode passes unless the instruction is a call whose referenced function
            // is flagged managed-tainted.
            if (inst is ILCall call)
                return call.FunctionReference.IsManagedTainted;
            return false;
        }
    }
}
