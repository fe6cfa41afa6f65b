using System;
using System.Collections.Generic;
using System.Linq;
using Burst.Compiler.IL;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Maps each block to the full set of blocks that dominate it, including itself.
    /// </summary>
    internal sealed class DominanceAnalysisResult
    {
        private readonly Dictionary<ILBlock, HashSet<ILBlock>> _dominators;

        internal DominanceAnalysisResult(Dictionary<ILBlock, HashSet<ILBlock>> dominators)
        {
            _dominators = dominators;
        }

        /// <summary>
        ///     Returns true if <paramref name="otherBlock"/> is dominated by <paramref name="block"/>
        /// </summary>
        /// <param name="block">The block dominating the otherBlock</param>
        /// <param name="otherBlock">The block being dominated by the block</param>
        public bool Dominates(ILBlock block, ILBlock otherBlock)
        {
            // Every queried block must have been part of the set passed to Compute.
            if (!_dominators.TryGetValue(otherBlock, out HashSet<ILBlock> otherDominators))
            {
                throw new InvalidOperationException($"Block {otherBlock} not found");
            }

            return otherDominators.Contains(block);
        }

        public bool Dominates(ILInstruction instruction, ILInstruction otherInstruction)
        {
            // Within one block, dominance reduces to instruction order.
            if (instruction.Block == otherInstruction.Block)
            {
                return instruction.Precedes(otherInstruction);
            }

            return this.Dominates(instruction.Block, otherInstruction.Block);
        }

        /// <summary>
        ///     Search for a user of the current variable usage which dominates all other users of it, i.e. we
        ///     effectively are saying it will be impossible for all other users of the variable to be processed
        ///     at all unless that user has already executed itself (with some exceptions)
        /// </summary>
        /// <param name="variable">Variable assigned to at least once</param>
        /// <param name="dominatingUser">A user assignment that dominates all other users</param>
        /// <returns>True iff a user assignment is found</returns>
        public bool TryGetDominatingUser(ILLocalVariable variable, out ILInstruction dominatingUser)
        {
            // Users without a block are ignored, so they never prevent or provide a dominating
            // user.
            var allAssignments = variable.Users.Where(user => user.Block != null);
            foreach (var user in allAssignments)
            {
                // Returns the first user that dominates all others; a single user trivially
                // qualifies.
                bool isDominating = allAssignments
                    .Where((otherUser) => otherUser != user)
                    .All((otherUser) => this.Dominates(user, otherUser));
                if (isDominating)
                {
                    dominatingUser = user;
                    return true;
                }
            }
            dominatingUser = null;
            return false;
        }
    }

    internal static class DominanceAnalysis
    {
        /// <summary>
        /// Iterative data-flow: start every non-entry block at "all blocks" and shrink by
        /// intersecting predecessors until nothing changes. Example: A→B, A→C, B→D, C→D gives D =
        /// {A, D}.
        /// </summary>
        public static DominanceAnalysisResult Compute(IEnumerable<ILBlock> blocks, ILBlock entry)
        {
            var dominators = new Dictionary<ILBlock, HashSet<ILBlock>>();

            var blockSet = new HashSet<ILBlock>(blocks);

            // Initialize
            foreach (var block in blockSet)
            {
                dominators[block] = block == entry ? new HashSet<ILBlock>() { entry } : new HashSet<ILBlock>(blockSet);
            }

            bool isStable;

            do
            {
                isStable = true;

                foreach (var block in blockSet)
                {
                    if (block == entry)
                    {
                        continue;
                    }

                    var updatedSet = new HashSet<ILBlock>(blockSet);
                    foreach (var predecessor in block.Incomings)
                    {
                        // Predecessors outside the block set are skipped rather than narrowing the
                        // result.
                        if (dominators.TryGetValue(predecessor, out var predecessors))
                        {
                            updatedSet.IntersectWith(predecessors);
                        }
                    }

                    // A block always dominates itself, which the intersection alone would not
                    // guarantee.
                    updatedSet.Add(block);

                    // Sets only shrink, so the loop terminates once a full pass makes no change.
                    if (!dominators[block].SetEquals(updatedSet))
                    {
                        dominators[block] = updatedSet;
                        isStable = false;
                    }
                }

            } while (!isStable);

            return new DominanceAnalysisResult(dominators);
        }
    }
}
