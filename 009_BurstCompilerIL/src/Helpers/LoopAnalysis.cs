/*
 * Finds every block that belongs to some natural loop in a control-flow graph. An edge from a
 * predecessor into a block is treated as a back edge when that block dominates the predecessor.
 * The loop body is then gathered by walking predecessors backward from the edge's source until the
 * header is reached. The union of all bodies goes into a result object that answers membership
 * queries.
 */
using System.Collections.Generic;
using System.Linq;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Helpers
{
    internal static class LoopAnalysis
    {
        public static LoopAnalysisResult Compute(IEnumerable<ILBlock> blocks, DominanceAnalysisResult dominanceAnalysis)
        {
            var blocksInLoops = new HashSet<ILBlock>();
            // Copying into a set removes duplicate blocks, so each candidate header is examined
            // only once.
            var candidateSources = new HashSet<ILBlock>(blocks);
            foreach (var candidateLoopHeader in candidateSources)
            {
                foreach (var candidateLoopStart in GetIncomings(candidateLoopHeader))
                {
                    if (dominanceAnalysis.Dominates(candidateLoopHeader, candidateLoopStart))
                    {
                        var loopBody = CollectNaturalLoop(candidateLoopHeader, candidateLoopStart);
                        foreach (var loopBlock in loopBody)
                        {
                            blocksInLoops.Add(loopBlock);
                        }
                    }
                }
            }

            return new LoopAnalysisResult(blocksInLoops);
        }

        private static HashSet<ILBlock> CollectNaturalLoop(ILBlock header, ILBlock backEdgeSource)
        {
            // Seeding the header stops the backward walk there, so blocks before the loop are not
            // pulled in.
            var naturalLoop = new HashSet<ILBlock>(){header};
            var stack = new Stack<ILBlock>();
            stack.Push(backEdgeSource);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                // Add returns false for a block already collected, so its predecessors are pushed
                // only once and cycles end. For example, with H→B and B→H: pushing B adds B and
                // pushes H, and H is already present, giving {H, B}.
                if (naturalLoop.Add(current))
                {
                    foreach (var incoming in GetIncomings(current))
                    {
                        stack.Push(incoming);
                    }
                }
            }

            return naturalLoop;
        }

        private static IEnumerable<ILBlock> GetIncomings(ILBlock block)
        {
            // Only predecessors whose Parent is set are followed; others are left out of both the
            // header test and the loop bodies.
            return block.Incomings.Where(x => x.Parent != null);
        }
    }

    internal sealed class LoopAnalysisResult
    {
        private readonly HashSet<ILBlock> _blocksInLoops;

        internal LoopAnalysisResult(HashSet<ILBlock> blocksInLoops)
        {
            _blocksInLoops = blocksInLoops;
        }

        public bool IsInLoop(ILBlock block) => _blocksInLoops.Contains(block);
    }
}
