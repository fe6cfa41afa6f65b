/*
 * Puts explicit-layout struct values from by-value arguments and from call results into
 * temporaries. For each function, Transform(ILFunction) resets the shared spiller, the instruction
 * pass sends argument spills to it, and PostTransform applies them. The calls must come in that
 * order. Call results go through the static SpillCallResult, which does not use the spiller
 * instance.
 */
using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Syntax;
using Burst.Compiler.IL.Intrinsics;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Transforms
{
    /// <summary>
    /// This transform is to spill struct which have explicit layout such that
    /// they are passebale as pointer instead of as values. Explicit layout structs
    /// coming from arguments or call results are spilled to temporaries, such that
    /// if they are accessed multiple times, then they will produce well defined results.
    /// </summary>
    public sealed class SpillExplicitLayoutTransform : ILTransform<ILFunction>,
                                                       ILTransform<ILInstruction>,
                                                       ILPostTransform<ILFunction>
    {
        /// <summary>
        /// The spiller is reset when a function starts and applied in that same function's
        /// PostTransform.
        /// </summary>
        private readonly ExpressionSpiller _spiller;
        private ILFunction _function;

        public SpillExplicitLayoutTransform()
        {
            _spiller = new ExpressionSpiller(4);
        }

        public void Transform(ILFunction function)
        {
            _spiller.Reset();
            _function = function;
        }

        public void PostTransform(ILFunction function)
        {
            _spiller.ApplySpills(function);
        }

        public void Transform(ILInstruction inst) => SpillExplicitLayoutStructs(inst);

        private void SpillExplicitLayoutStructs(ILInstruction inst)
        {
            // An address load of an argument is not considered here. Every argument load returns
            // below, so it is never checked as a call or a field load.
            if (inst is ILLoadArgument loadArgument && !loadArgument.IsAddress)
            {
                var typeDefinition = loadArgument.ParameterBinding.ParameterType;
                // The argument is spilled only if its type is not a pointer or reference, is not
                // an intrinsic vector type, and has the ExplicitLayout bit set. Call results below
                // use the same test.
                if (!typeDefinition.IsPointerTypeOrReference()
                    && !CpuNativeIntrinsicsCommon.IsIntrinsicVectorType(typeDefinition)
                    && (typeDefinition.TypeDefinition.Attributes & TypeAttributes.ExplicitLayout) != 0)
                {
                    _spiller.SpillArgument(_function, loadArgument.ParameterBinding, inst);
                }
                return;
            }
            if (inst is ILCall call)
            {
                var typeDefinition = call.ResultType;
                if (!typeDefinition.IsPointerTypeOrReference()
                    && !CpuNativeIntrinsicsCommon.IsIntrinsicVectorType(typeDefinition)
                    && (typeDefinition.TypeDefinition.Attributes & TypeAttributes.ExplicitLayout) != 0)
                {
                    ExpressionSpiller.SpillCallResult(_function, call, "explicit layout ");
                }
                return;
            }
            // Finds a call under a chain of field loads. For Call().a.b, the load of b reaches
            // Call() through the load of a.
            if (inst.Code == Code.Ldfld || inst.Code == Code.Ldflda)
            {
                var loadField = (ILLoadField)inst;
                if (IsLdfldOfExplicitLayoutStructThatCameFromCallInstruction(loadField, out var call2))
                {
                    ExpressionSpiller.SpillCallResult(_function, call2, "explicit layout ");
                }
            }

        }

        /// <summary>
        /// Only the outermost load must be declared on an explicit-layout value type. Recursive
        /// calls pass force=true to skip that check. The walk returns false at a pointer or
        /// reference instance, or at one that is neither a field load nor a call.
        /// </summary>
        private static bool IsLdfldOfExplicitLayoutStructThatCameFromCallInstruction(ILLoadField loadField, out ILCall call, bool force = false)
        {
            var loadFieldType = loadField.DeclaringType;
            call = null;
            if (!force)
            {
                if (loadFieldType.IsPointerTypeOrReference())
                    return false;
                // We only want to convert value types to address
                if ((loadFieldType.TypeDefinition.Attributes & TypeAttributes.ExplicitLayout) == 0)
                    return false;
            }

            var arg = loadField.Arguments[0];
            if (arg.ResultType.IsPointerTypeOrReference())
                return false;

            if (arg is ILLoadField loadFieldInstance)
            {
                return IsLdfldOfExplicitLayoutStructThatCameFromCallInstruction(loadFieldInstance, out call, true);
            }

            if (arg is ILCall callInstruction)
            {
                call = callInstruction;
                return true;
            }

            return false;
        }
    }
}
