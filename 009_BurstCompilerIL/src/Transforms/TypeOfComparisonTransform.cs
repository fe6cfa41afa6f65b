/*
 * Turns a comparison of two typeof results into a constant. The call must be System.Type
 * op_Equality or op_Inequality, and each argument must be GetTypeFromHandle applied to an ldtoken
 * of a type. The call is then replaced by an Int32 1 or 0, and the ldtoken instructions are
 * removed if nothing else uses them.
 */
using System;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Transforms
{
    internal class TypeOfComparisonTransform : ILTransform<ILInstruction>
    {
        public void Transform(ILInstruction instruction)
        {
            if (!(instruction is ILCall call)) return;
            var functionReference = call.FunctionReference;
            if ((functionReference.MethodDefinition.Name != "op_Equality"
                 && functionReference.MethodDefinition.Name != "op_Inequality")
                || functionReference.DeclaringType.FullName != "System.Type"
                || functionReference.Parameters.Length != 2
                || functionReference.Parameters[0].ParameterType.FullName != "System.Type"
                || functionReference.Parameters[1].ParameterType.FullName != "System.Type") return;

            if (call.ArgumentCount != 2) return;

            var arg1 = call.Arguments[0];
            var arg2 = call.Arguments[1];

            if (!TryGetTypeFromLdtoken(arg1, out var type1, out var ldtoken1)
                || !TryGetTypeFromLdtoken(arg2, out var type2, out var ldtoken2)) return;

            var isEquality = functionReference.MethodDefinition.Name == "op_Equality";
            // Example: for typeof(int) != typeof(float), typesAreEqual is false and isEquality is
            // false. The result is true, so the constant is 1.
            var typesAreEqual = type1.Equals(type2);
            var typesAreEqualResult = isEquality ? typesAreEqual : !typesAreEqual;
            var constantResult = new ILConstant(OpCodes.Ldc_I4, type1.TypeSystem.Int32, typesAreEqualResult ? 1 : 0);
            instruction.ReplaceWith(constantResult);
            ldtoken1.RemoveIfNoUsers();
            ldtoken2.RemoveIfNoUsers();
        }

        /// <summary>
        /// Matches only GetTypeFromHandle(ldtoken T) with one RuntimeTypeHandle parameter and one
        /// argument. It returns T and the ldtoken instruction, which the caller removes later.
        /// </summary>
        private static bool TryGetTypeFromLdtoken(ILExpression expr, out ILType type,
            out ILInstruction ldTokenInstruction)
        {
            type = null;
            ldTokenInstruction = null;
            if (!(expr is ILCall ldtokenCall)) return false;
            var functionReference = ldtokenCall.FunctionReference;
            if (functionReference.MethodDefinition.Name != "GetTypeFromHandle"
                || functionReference.DeclaringType.FullName != "System.Type"
                || functionReference.Parameters.Length != 1
                || functionReference.Parameters[0].ParameterType.FullName != "System.RuntimeTypeHandle") return false;
            if (ldtokenCall.ArgumentCount != 1) return false;
            var ldtokenExpr = ldtokenCall.Arguments[0];
            if (ldtokenExpr.OpCode != OpCodes.Ldtoken) return false;
            ldTokenInstruction = ldtokenExpr;
            // A token operand that is not an ILType, such as a field or method token, gives null,
            // so the match fails.
            type = ldtokenExpr.Operand as ILType;
            return type != null;
        }
    }
}
