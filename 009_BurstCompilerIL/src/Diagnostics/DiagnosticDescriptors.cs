/*
 * Caches one descriptor per diagnostic id, building it on first request from the severity and
 * message format DiagnosticFacts gives for that id.
 */
using System.Collections.Concurrent;
using Burst.Compiler.IL.Diagnostics;
using Unity.Burst;
using Unity.Burst.Editor;

namespace Burst.Compiler.IL.Diagnostics {

    internal static class DiagnosticDescriptors {
        private static readonly ConcurrentDictionary<DiagnosticId, DiagnosticDescriptor> _descriptors
            = new ConcurrentDictionary<DiagnosticId, DiagnosticDescriptor>();

        public static DiagnosticDescriptor GetDescriptor(DiagnosticId diagnosticId) {
            // Concurrent first requests for one id may each build a descriptor, but only one is
            // stored and returned to every caller.
            return _descriptors.GetOrAdd(diagnosticId, _ =>
                    new DiagnosticDescriptor(diagnosticId,
                        type: DiagnosticFacts.GetSeverity(diagnosticId),
                        messageFormat: DiagnosticFacts.GetMessageFormat(diagnosticId)));
        }
    }
}
