/*
 * Describes a fixed-length array as a native type, keeping the element count beside the base type
 * data and judging blittability solely by its element type.
 */
using Burst.Backend;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL
{
    public class NativeFixedArrayType : NativeType
    {
        public NativeFixedArrayType(ILType type, TypeHandle handle, DebugType debugType, uint alignment, uint size, uint arrayLength, NativeType elementType) : base(type, handle, debugType, alignment, size, elementType)
        {
            ArrayLength = arrayLength;
        }

        public uint ArrayLength { get; }

        /// <summary>
        /// Marshalable mode asks whether the element can be marshaled, while strict mode requires a
        /// blittable element.
        /// </summary>
        protected override bool IsBlittableImpl(bool allowMarshalable) =>
            allowMarshalable ? ElementNativeType.IsMarshalable() : ElementNativeType.IsBlittable();

        public override string ToString() => $"fixed array [{ArrayLength}] {base.ToString()}";
    }
}
