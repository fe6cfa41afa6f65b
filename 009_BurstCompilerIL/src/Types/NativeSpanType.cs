/*
 * Models a span as a native type that has no element type, is never blittable and reports no
 * supported GC type, and exposes the generic context of its definition.
 */
using Burst.Backend;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Types
{
    public class NativeSpanType : NativeType
    {
        public NativeSpanType(ILType type, TypeHandle handle, DebugType debugType, uint alignment, uint size) : base(type, handle, debugType, alignment, size, null)
        {
            // Needs a non-null type, since the context is read from its type definition.
            GenericContext = GenericContext.From(type.TypeDefinition);
        }

        public GenericContext GenericContext { get; }

        public override bool HasSupportedGCType => false;

        protected override bool IsBlittableImpl(bool allowMarshalable) => false;

        public override string ToString() => "span " + base.ToString();
    }
}
