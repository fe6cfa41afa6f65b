using System;
using System.Linq;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Transforms
{
    // This transform allows the elimination of new strings/objects within a call to Exception::.ctor
    // as long as the new object doesn't use any managed references.
    // This allows messages like "Position " + vector + " is outside of array bounds"
    // See ILInstructionExtensions.IsUsedByThrow
    public sealed class ManagedThrowTransform : ILTransform<ILFunction>, ILTransform<ILInstruction>
    {
        private readonly ILVisitor _visitor;
        private readonly NativeCompilerOptions _options;

        public ManagedThrowTransform(ILVisitor visitor, NativeCompilerOptions options)
        {
            _visitor = visitor;
            _options = options;
        }

        public void Transform(ILFunction function)
        {
            // Skipped when the option is set or the environment variable is non-empty; either one
            // alone turns the pass off.
            if (!IsHandling()) return;

            foreach (var instruction in function.FunctionReferenceExpressions)
            {
                Transform(instruction);
            }
        }

        public void Transform(ILInstruction instruction)
        {
            if (!IsHandling()) return;

            if (instruction is ILCall call && call.ContainsManagedOrUnsupported())
            {
                // Rewrites only a call whose result feeds a throw.
                if (call.IsUsedByThrow(out _))
                {
                    var operand = call.Operand.ToString();

                    // don't transform exception constructor or string formatting
                    if (operand.Contains("Exception::.ctor") || operand.Contains("System.String::Format") || operand.Contains("System.String::Concat"))
                    {
                        // These calls build the message itself, so they stay and their arguments
                        // are rewritten on their own.
                        return;
                    }

                    // converts Type::GetTypeFromHandle to ldstr argument
                    if (operand.Contains("GetTypeFromHandle") && call.Arguments.Count > 0 && call.Arguments[0].Code == ILCode.Ldstr)
                    {
                        var arg = call.Arguments[0];
                        call.ReplaceWith(arg);
                        // Reassigned so the argument clearing below applies to the replacement,
                        // not the detached call.
                        instruction = arg;
                    }

                    // converts Type::ToString to ldstr argument
                    else if (operand.Contains("System.Type::ToString") && call.ArgumentCount == 1)
                    {
                        var arg = call.Arguments[0];
                        var argOperand = arg.Operand.ToString();

                        var replaceWith = arg;
                        // For a typeof(T).ToString(), both calls are dropped and the inner
                        // GetTypeFromHandle argument is used directly.
                        if (argOperand.Contains("GetTypeFromHandle"))
                        {
                            var getTypeFromHandleCall = call.Arguments[0];
                            replaceWith = getTypeFromHandleCall.Arguments[0];
                        }

                        call.ReplaceWith(replaceWith);
                        instruction = replaceWith;
                    }
                    else
                    {
                        // Any other unsupported call becomes a byte-pointer literal of its own
                        // operand text, so the message shows the call's name instead of its value.
                        var loadStr = new ILLoadStringLiteral(operand, _visitor.TypeSystem.Byte.MakePointerType());
                        instruction.ReplaceWith(loadStr);
                        instruction = loadStr;
                    }

                    // Runs after every replacement; the literal or argument now standing in place
                    // of the call keeps no child instructions.
                    instruction.ClearAndDiscardArguments();
                }
            }
        }

        // option added for cases where string interpolation is not desired
        public bool IsHandling() => !_options.DisableStringInterpolationInExceptionMessages
                                    && string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("UNITY_BURST_DISABLE_STRING_INTERPOLATION_EXCEPTIONS"));
    }
}
