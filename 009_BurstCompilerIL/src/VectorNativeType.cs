/*
 * Describes a vector native type whose blittability depends entirely on its element type.
 */
using Burst.Backend;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL
{
    public class VectorNativeType : NativeType
    {
        public VectorNativeType(ILType type, TypeHandle handle, DebugType debugType, uint alignment, uint size, NativeType elementNativeType) : base(type, handle, debugType, alignment, size, elementNativeType)
        {
        }

        /// <summary>
        /// Marshalable mode checks that the element can be marshaled, and strict mode requires a
        /// blittable element.
        /// </summary>
        protected override bool IsBlittableImpl(bool allowMarshalable) =>
            !allowMarshalable ? ElementNativeType.IsBlittable() : ElementNativeType.IsMarshalable();
    }
}
