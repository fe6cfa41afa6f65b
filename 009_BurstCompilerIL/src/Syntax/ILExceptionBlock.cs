/*
 * Models a method body's exception-handling regions as a tree, so an instruction offset can be
 * mapped to the innermost region that encloses it. Each handler owns a try block, an optional
 * filter block and a handler block, and each block can hold nested handlers. Lookups go from a
 * handler into its blocks, and from a block into its nested handlers, before testing the block's
 * own range, so deeper regions win over the blocks around them.
 */
using Mono.Cecil;
using Mono.Cecil.Cil;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Burst.Compiler.IL.Syntax
{
    [DebuggerDisplay("{ToDebuggerDisplay(),nq}")]
    public class ILExceptionHandler
    {
        public ILExceptionHandler(ExceptionHandlerType handlerType)
        {
            // The try block always gets the Try kind, whatever the handler type.
            this.TryBlock = new ILExceptionBlock(this, ILExceptionBlockKind.Try);

            this.HandlerType = handlerType;
            // A handler type not matched below leaves the handler block as Unknown, and such a
            // block never reports itself as containing an offset.
            ILExceptionBlockKind kind = ILExceptionBlockKind.Unknown;
            switch (handlerType)
            {
                case ExceptionHandlerType.Catch:
                    kind = ILExceptionBlockKind.Catch;
                    break;
                case ExceptionHandlerType.Filter:
                    kind = ILExceptionBlockKind.Filter;
                    break;
                case ExceptionHandlerType.Finally:
                    kind = ILExceptionBlockKind.Finally;
                    break;
                case ExceptionHandlerType.Fault:
                    kind = ILExceptionBlockKind.Fault;
                    break;
            }
            this.HandlerBlock = new ILExceptionBlock(this, kind);
        }

        public ILExceptionBlock Parent { get; set; }

        public ILExceptionBlock TryBlock { get; }

        public ILExceptionBlock FilterBlock { get; set; }

        public ILExceptionBlock HandlerBlock { get; }

        /// <summary>
        /// Used to hold the block
        /// </summary>
        public ILBlock BlockAfterFinally { get; set; }

        public ExceptionHandlerType HandlerType { get; }

        public Mono.Cecil.TypeReference CatchType { get; set; }


        public bool Contains(int instructionOffset)
        {
            return this.TryGetContainingBlock(instructionOffset, out _);
        }

        /// <summary>
        /// Blocks are tested in the order try, filter, handler, and the first match wins; on
        /// failure block ends up null, from the handler block's own lookup.
        /// </summary>
        public bool TryGetContainingBlock(int instructionOffset, out ILExceptionBlock block)
        {
            if (TryBlock.TryGetContainingBlock(instructionOffset, out block))
                return true;

            if ((this.FilterBlock != null) && (this.FilterBlock.TryGetContainingBlock(instructionOffset, out block)))
                return true;

            if ((this.HandlerBlock != null) && (this.HandlerBlock.TryGetContainingBlock(instructionOffset, out block)))
                return true;

            return false;
        }

        private string ToDebuggerDisplay()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ILExceptionHandler").Append(' ');
            sb.Append("try/");
            sb.Append(HandlerType.ToString().ToLowerInvariant());
            // The range spans from the try start to the handler end; a catch with Start 0x10 and
            // End 0x40 shows as "ILExceptionHandler try/catch 0x0010 - 0x0040".
            sb.Append($" 0x{this.TryBlock.Start:X4} - 0x{this.HandlerBlock.End:X4}");
            return sb.ToString();
        }
    }

    [DebuggerDisplay("{ToDebuggerDisplay(),nq}")]
    public class ILExceptionBlock
    {
        /// <summary>
        /// Kind keeps its default value here until it is assigned through the property.
        /// </summary>
        public ILExceptionBlock(ILExceptionHandler handler)
        {
            this.Handler = handler ?? throw new ArgumentNullException(nameof(handler));

            this.NestedHandlers = new List<ILExceptionHandler>();
        }

        public ILExceptionBlock(ILExceptionHandler handler, ILExceptionBlockKind kind)
        {
            this.Handler = handler ?? throw new ArgumentNullException(nameof(handler));
            this.Kind = kind;

            this.NestedHandlers = new List<ILExceptionHandler>();
        }

        public ILExceptionHandler Handler { get; }

        public ILExceptionBlockKind Kind { get; set; }

        public int Start { get; set; }

        public int End { get; set; }

        public ILBlock ILBlock { get; set; } = null;

        public List<ILLeaveStatement> LeaveInstructions { get; set; }

        public ILStatement EndFinallyInstruction { get; set; }

        public List<ILExceptionHandler> NestedHandlers { get; }

        private string ToDebuggerDisplay()
        {
            return $"ExceptionBlock {this.Kind} 0x{this.Start:X4} - 0x{this.End:X4}";
        }

        public bool Contains(int instructionOffset)
        {
            return this.TryGetContainingBlock(instructionOffset, out _);
        }

        public bool TryGetContainingBlock(int instructionOffset, out ILExceptionBlock block)
        {
            // Nested handlers are searched before this block's own range, so an offset inside a
            // nested region returns that inner block rather than this one.
            foreach (var handler in this.NestedHandlers)
            {
                if (handler.TryGetContainingBlock(instructionOffset, out block))
                    return true;
            }

            // Both bounds are inclusive: with Start 0x10 and End 0x20, offsets 0x10 through 0x20
            // match and 0x21 does not.
            if ((this.Kind != ILExceptionBlockKind.Unknown) && (instructionOffset >= this.Start) && (instructionOffset <= this.End))
            {
                block = this;
                return true;
            }

            block = null;
            return false;
        }
    }
}
