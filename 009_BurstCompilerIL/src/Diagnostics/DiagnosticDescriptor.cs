using System;
using Unity.Burst;

namespace Burst.Compiler.IL.Diagnostics {

    /// <summary>
    /// A descriptor for a single diagnostic.
    /// It contains the id, title and message format.
    /// </summary>
    public sealed class DiagnosticDescriptor {

        /// <summary>
        /// Identifier of the diagnostic.
        /// </summary>
        public DiagnosticId DiagnosticId { get; }

        /// <summary>
        /// Type of diagnostic.
        /// </summary>
        public LogMessageType Type { get; }

        /// <summary>
        /// Message format. For example, "{0} is not" is the message format where {0} is replaced with the first argument.
        /// </summary>
        public string MessageFormat { get; }

        /// <summary>
        /// Internal so that descriptors come only from DiagnosticDescriptors, which builds at most
        /// one stored descriptor per identifier. The values are assigned once here and never
        /// change, so one instance can be shared by all threads.
        /// </summary>
        internal DiagnosticDescriptor(DiagnosticId diagnosticId, LogMessageType type, string messageFormat) {
            DiagnosticId = diagnosticId;
            Type = type;
            MessageFormat = messageFormat;
        }
    }
}
