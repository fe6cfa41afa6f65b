/*
 * Defines a native type made without an IL type, alignment, size or element type, which reports no
 * GC-typed content and is always blittable.
 */
using Burst.Backend;

namespace Burst.Compiler.IL
{
    public class RegisterLayoutType : NativeType
    {
        public RegisterLayoutType(TypeHandle handle, DebugType debugType) : base(null, handle, debugType, 0, 0, null)
        {
        }

        public override bool HasSupportedGCType => false;

        public override bool HasNonSupportedGCType => false;

        protected override bool IsBlittableImpl(bool allowMarshalable) => true;
    }
}
