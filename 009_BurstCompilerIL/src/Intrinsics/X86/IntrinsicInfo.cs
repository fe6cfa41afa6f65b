/*
 * Describes an x86 intrinsic by its names, parameter descriptions, required CPU features and a
 * 64-bit-only flag, keeps a string-keyed table of such descriptions, and defines floating-point
 * comparison predicate codes.
 */
using System.Collections.Generic;
using Burst.Backend;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Intrinsics.X86
{
    public partial struct IntrinsicInfo
    {
        public IntrinsicName[] Names;
        public ParamInfo[] ParamInfo;
        public TargetCpuFeature RequiredFeatures;
        public bool Is64BitOnly;

        // https://llvm.org/docs/LangRef.html#fcmp-instruction
        private static readonly ushort FCMP_FALSE = 0;
        /// <summary>
        /// Codes 0 to 15 follow the LLVM fcmp predicate order; O-prefixed predicates yield false
        /// when either operand is NaN, U-prefixed ones yield true.
        /// </summary>
        private static readonly ushort FCMP_OEQ = 1;
        private static readonly ushort FCMP_OGT = 2;
        private static readonly ushort FCMP_OGE = 3;
        private static readonly ushort FCMP_OLT = 4;
        private static readonly ushort FCMP_OLE = 5;
        private static readonly ushort FCMP_ONE = 6;
        private static readonly ushort FCMP_ORD = 7;
        private static readonly ushort FCMP_UNO = 8;
        private static readonly ushort FCMP_UEQ = 9;
        private static readonly ushort FCMP_UGT = 10;
        private static readonly ushort FCMP_UGE = 11;
        private static readonly ushort FCMP_ULT = 12;
        private static readonly ushort FCMP_ULE = 13;
        private static readonly ushort FCMP_UNE = 14;
        private static readonly ushort FCMP_TRUE = 15;

        /// <summary>
        /// With no initializer this holds 0, the same value as FCMP_FALSE.
        /// </summary>
        public static readonly ushort BURST_NO_REMAP;

        /// <summary>
        /// Each string key maps to one entry; since IntrinsicInfo is a struct, reading an entry
        /// returns a copy, so changing that copy leaves the stored value unchanged.
        /// </summary>
        public static readonly Dictionary<string, IntrinsicInfo> Lookup;
    }
}
