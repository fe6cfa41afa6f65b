/*
 * Bundles a field's info with an index and a default-layout flag as an immutable value, all set
 * once by the constructor and never changed afterwards.
 */
namespace Burst.Compiler.IL.Types
{
    public readonly struct NativeFieldMetadata
    {
        public readonly NativeFieldInfo FieldInfo;
        public readonly int ActualIndex;
        public readonly bool IsInDefaultLayout;

        public NativeFieldMetadata(NativeFieldInfo fieldInfo, int actualIndex, bool isInDefaultLayout)
        {
            FieldInfo = fieldInfo;
            ActualIndex = actualIndex;
            IsInDefaultLayout = isInDefaultLayout;
        }
    }
}
