using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Transforms
{
    // We need to discard assignments to statics in a static constructor because
    // they can ruin our management of static FieldReferences if proper method
    // finalizations haven't run yet
    public sealed class StaticConstructorDiscardingTransform : ILTransformBase
    {
        public StaticConstructorDiscardingTransform(DiagnosticBag diagnostics) : base(diagnostics) { }

        /// <summary>
        /// Removes non-readonly static field stores inside static constructors.
        /// </summary>
        protected override void VisitImpl(ILInstruction instruction)
        {
            // If our trace parent isn't a static constructor, we are out of the scope of this transformation
            if (!instruction.Block.Parent.Reference.IsStaticConstructor)
                return;

            // All instructions we care about right now are static field stores
            if (!(instruction is ILStoreField storeField) || !storeField.IsStatic) return;
            // Readonly static fields should still be initialized in static constructors
            if (storeField.FieldDefinition.IsInitOnly) return;

            // Init-only statics were kept above, so only writes to mutable statics are dropped
            // here.
            instruction.RemoveFromBlock();
        }
    }
}
