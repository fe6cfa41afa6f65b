/*
 * Holds five public settable fields and no logic, so unset fields stay zero, false or null.
 */
using System;

namespace Burst.Compiler.IL.Intrinsics.Arm
{
    public class IntrinsicParamType
    {
        public int VectorWidth;
        public bool IsImmediate;
        public bool IsNegated;
        public int ImmediateTypeWidthBits;
        public Type ElementType;
    }
}
