using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Types
{
    /// <summary>
    /// Pairs a possibly patched field with its position in the original type, so the original field
    /// order can still be recovered after patching.
    /// </summary>
    public sealed class OriginalFieldDefinition
    {
        public OriginalFieldDefinition(ILTypeField field, int originalIndex)
        {
            Field = field;
            OriginalIndex = originalIndex;
        }

        /// <summary>
        /// The field after patching possibly (e.g IntPtr instead of byte*)
        /// </summary>
        public ILTypeField Field { get; }

        /// <summary>
        /// The index of the field in the original definition
        /// </summary>
        public int OriginalIndex { get; }
    }
}
