/*
 * Decides how ARM32 passes each parameter and return value at the native boundary. Scalars widen
 * to 32 bits, and homogeneous float or vector aggregates accepted by the base ARMABI check become
 * register groups. Other types are sized through the compiler: returns of up to four bytes are
 * cast to integer registers, larger returns go indirect, and parameters are split into integer
 * registers.
 */
using System;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;

namespace Burst.Compiler.IL
{
    public class ARM32ABI : ARMABI
    {
        public ARM32ABI() : base(4)
        {
            VectorHaveFixedAlignment = true;
        }

        protected override ABIComplianceChange FixupImpl(ABIFixupContext context, LogMessageWithSourceLocationDelegate logMessage)
        {
            // clang is extend to 32-bit registers unconditionally for params and returns
            if (context.Type.IsScalar()) {
                return ABIComplianceChange.ExtendTo(4, false);
            }
            var homogenousLayout = IsValidHomogeneousLayout(context.Type, GenericContext.From(context.Type.TypeReference));
            if (homogenousLayout != null) {
                return ABIComplianceChange.CastTo(homogenousLayout, false);
            }

            var nativeType = Compiler.CompileType(context.Type, TypeUsage.Indirect);

            uint typeSize = nativeType.Size;
            uint typeAlign = nativeType.Alignment;

            int finalSize;
            if (context.ParameterOrReturn == ParameterOrReturn.Return) {

                // For simple scenarios we convert to int
                if (typeSize <= 4) {
                    var layout = CorrespondingIntRegisterLayout((int)typeSize, false, true);
                    // Ceiling division, so a partly filled trailing register still counts as one.
                    finalSize = ((int)typeSize + layout.ScalarWidth - 1) / layout.ScalarWidth;
                    return ABIComplianceChange.CastTo(RegisterLayout.UniformRegs(layout, finalSize), false);

                }
                // Returns wider than four bytes are never packed into registers.
                return ABIComplianceChange.Indirect(false);
            }
            // clang uses 32-bit registers if aligned to 4-bytes; otherwise 64-bit

            int regSize = typeAlign <= 4 ? 4 : 8;
            // Ceiling division: size 12 with alignment 4 gives three 4-byte registers, while
            // alignment 8 gives two 8-byte registers.
            finalSize = ((int) typeSize + regSize - 1) / regSize;
            return ABIComplianceChange.CastTo(RegisterLayout.UniformRegs(RegisterLayout.IntReg(regSize), finalSize), false);
        }
    }
}
