using System;
using Burst.Backend;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Intrinsics;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL
{
    public class Wasm64ABI : ABITarget
    {
        public Wasm64ABI() : base(8, false, false)
        {
        }

        /// <summary>
        /// Maps a scalar to a register of its indirect native size; any type that is not a float,
        /// bool, char or integer throws.
        /// </summary>
        RegisterLayout FetchLayoutForScalarType(ILType ty)
        {
            NativeType nativeType = Compiler.CompileType(ty, TypeUsage.Indirect);
            uint size = nativeType.Size;

            if (ty.IsFloatingPoint())
            {
                return RegisterLayout.FloatReg((int) size);
            }
            else if ((ty.MetadataType == Mono.Cecil.MetadataType.Boolean) || 
                        (ty.MetadataType == Mono.Cecil.MetadataType.Char) || 
                        ty.IsInteger(out var _))
            {
                return RegisterLayout.IntReg((int) size);
            }
            else 
            {
                throw new Exception("Unexpected Layout Type");
            }
        }

        /// <summary>
        /// True when the type reduces to a pointer, a scalar, or a chain of single non-static-field
        /// structs ending in one; on true, change holds the cast for the inner scalar. Vector types
        /// never count.
        /// </summary>
        bool IsTrivialAggregate(ILType ty, out ABIComplianceChange change)
        {
            change = ABIComplianceChange.NoChange();
            if (ty.IsPointerTypeOrReference()) {
                return true;
            } 
            if (ty.IsScalar()) {
                change = ABIComplianceChange.CastTo(FetchLayoutForScalarType(ty), false);
                return true;
            }
            if (VectorProcessor.IsVectorType(ty)) {
                return false;
            }

            // Defer to the type
            var context = GenericContext.From(ty.TypeReference);
            bool hasField = false;
            bool result = false;
            for (int i = 0; i < ty.Fields.Length; ++i) {
                if (!ty.Fields[i].IsStatic) {
                    // A second instance field makes the type a real aggregate, so it cannot go in
                    // one register.
                    if (hasField) {
                        // Too many fields
                        return false;
                    }
                    hasField = true;
                    // Recurses into the only field; change is overwritten here, so the last
                    // recursion decides the cast.
                    result = IsTrivialAggregate(ty.Fields[i].FieldType, out change);
                    // Continue to check the rest of the aggregate fields to ensure there is
                    // only one field
                }
            }
            return result;
        }

        protected override ABIComplianceChange FixupImpl(ABIFixupContext context, LogMessageWithSourceLocationDelegate logMessage)
        {
            // Special case for void
            if (context.Type.IsVoid())
            {
                return ABIComplianceChange.NoChange();
            }

            if (IsTrivialAggregate(context.Type, out ABIComplianceChange change)) {
                // A struct wrapping one scalar reaches here as trivial but is not itself a scalar
                // or pointer.
                bool isByValueAggregate = !context.Type.IsScalar() && !context.Type.IsPointerTypeOrReference();
                // Only scalars, pointers and external calls take the register cast; internal
                // single-field structs fall through to indirect passing.
                if (!isByValueAggregate || context.Function.IsExternal) {
                    // Parameter or return regardless of direction against a trivial
                    // aggregate or a scalar. We can only do this for external methods
                    // as cecil isn't well-defined on how it defines a for-value type
                    // that contains a single scalar element. If it happens to contain
                    // floats and is going through the register path, it will miscompile
                    // and do int operations against a float.
                    return change;
                } 
            }
            // Returns go through a caller-provided slot; parameters are passed indirectly with the
            // flag set.
            if (context.ParameterOrReturn == ParameterOrReturn.Return) {
                return ABIComplianceChange.Indirect(false);
            } 
            return ABIComplianceChange.Indirect(true);
        }
    }
}
