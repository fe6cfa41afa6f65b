using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL
{

    public abstract class ARMABI : ABITarget
    {
        protected ARMABI(int size, bool powerOfTwo = false) : base(size, false, powerOfTwo)
        {
        }

        /// <summary>
        /// Returns a register layout when the type is a homogeneous aggregate of at most four
        /// elements that fits float or 8/16-byte vector registers, otherwise null.
        /// </summary>
        protected RegisterLayout IsValidHomogeneousLayout(ILType ty, GenericContext genericContext)
        {
            // First check homogenous struct
            RegisterLayout homogenousLayout = GetHomogenenousLayout(ty, genericContext, out int arrayCount);
            if (homogenousLayout == null || (arrayCount > 4)) { // Check must be less or equal HFA(4)
                return null;
            }
            // AAPCS allows 
            // "Vector<T>: A short vector is a machine type that is composed of a 
            // single short vector element. A full vector is a machine type that 
            // is composed of two or four identically typed short vector elements."
            // We don't allow structs of one element to be as it would appear to be a indirect
            // register pass.

            int structSize = (homogenousLayout.VectorWidth * homogenousLayout.ScalarWidth);
            // Float elements always qualify; vector elements only when one element spans 8 or 16
            // bytes, e.g. 4 x 4-byte lanes = 16.
            if (homogenousLayout.IsFloatReg || // float elements
                (homogenousLayout.IsVectorReg && (structSize == 8 || structSize == 16))) {
                // If we have more than one, we uniform vector or register types
                if (arrayCount > 1) {
                    // Several identical elements become uniform registers, e.g. four floats give
                    // four float registers.
                    return RegisterLayout.UniformRegs(homogenousLayout, arrayCount);
                }
                return homogenousLayout;
            }
            return null;
        }
    }
}
