namespace Burst.Compiler.IL.Intrinsics.X86
{
    /// <summary>
    /// Intrinsic name entry
    /// </summary>
    public struct IntrinsicName
    {
        public IntrinsicName(string name)
        {
            Name = name;
            // Minus one marks the entry as having no immediate operand width set; callers must
            // check for it before using the width.
            ImmediateBits = -1;
            LLVMVersion = 0;
            TypeSignatureMask = 0;
            ImmediateTypeBits = 8; // By default, use 8 bit signed constants
        }

        public string Name;
        public int ImmediateBits;
        public short ImmediateTypeBits;
        /// <summary>
        /// Zero means no minimum backend version is required.
        /// </summary>
        public short LLVMVersion;
        public int TypeSignatureMask;
    }

}
