using System.Collections.Generic;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Syntax;
using Unity.Burst;

namespace Burst.Compiler.IL.Transforms
{
    /// <summary>
    /// Remove all discarded call.
    /// </summary>
    public sealed class BurstDiscardRemoval : ILTransform<ILFunction>
    {
        private readonly ILVisitor _visitor;

        public BurstDiscardRemoval(ILVisitor visitor)
        {
            _visitor = visitor;
        }

        public void Transform(ILFunction function)
        {
            // First a pass to record all the discard in a list
            // We need to record them in a separate list from the function reference expression
            // as we modify the instructions in the list and this conflict with the
            // IL visitor
            var callDiscard = new List<ILCall>();
            foreach (var functionExp in function.FunctionReferenceExpressions)
            {
                // Only direct calls marked discardable are collected; other function reference
                // expressions are left alone.
                if (functionExp is ILCall ilCall && ilCall.FunctionReference.IsBurstDiscardable)
                {
                    callDiscard.Add(ilCall);
                }
            }

            // Discard all the calls
            foreach (var ilCall in callDiscard)
            {
                // Make sure that we are ignoring the discard warning when the method asks for it
                LogMessageDelegate logMethod = _visitor.LogMessage;
                // A filter wraps the visitor's logger only for methods that suppress this warning;
                // every other diagnostic still reaches the visitor, so only the discard warning is
                // dropped.
                if (IgnoreWarningAttributeCheck.ShouldSkipWarningForMethod(ilCall.FunctionReference.MethodDefinition, DiagnosticId.WRN_ACallToMethodHasBeenDiscarded))
                {
                    logMethod = (id, args) =>
                    {
                        if (id != DiagnosticId.WRN_ACallToMethodHasBeenDiscarded)
                        {
                            _visitor.LogMessage(id, args);
                        }
                    };
                }

                // The side-effects flag is passed through so arguments that must keep their
                // effects are not removed along with the call.
                ilCall.DiscardAndTryDiscardArguments(logMethod, ilCall.FunctionReference.IsRetainSideEffects);
                // Removing the call from the list after discarding keeps later passes from seeing
                // it; this is safe here only because the loop walks the separate copy, not this
                // list.
                function.FunctionReferenceExpressions.Remove(ilCall);
            }
        }
    }
}
