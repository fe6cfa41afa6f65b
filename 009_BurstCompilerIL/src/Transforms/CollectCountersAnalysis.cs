/*
 * Counts what the traversal visits. Each function adds one to FunctionCount, plus one to
 * EntryPointCount if its reference is an entry point, plus one to GenericFunctionCount if its
 * generic context is not empty. Each instruction adds one to InstructionCount.
 */
using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Transforms
{
    public sealed class CollectCountersAnalysis : ILTransform<ILFunction>, ILTransform<ILInstruction>
    {
        public ulong FunctionCount;
        public ulong EntryPointCount;
        public ulong GenericFunctionCount;
        public ulong InstructionCount;

        public void Transform(ILFunction f)
        {
            FunctionCount += 1;
            if (f.Reference.Entrypoint)
                EntryPointCount += 1;
            if (!f.Reference.GenericContext.IsEmpty())
                GenericFunctionCount += 1;
        }

        public void Transform(ILInstruction a) => InstructionCount += 1;
    }
}
