using System.Collections.Generic;
using Burst.Backend;
using Burst.Compiler.IL.Aot;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Server;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Server
{
    // Cached compilation state of a library, so we can recompile only what we need to
    internal class LibraryCompilationState
    {
        /// <summary>
        /// Whether the previous build of this library was final; cached results are reused only
        /// when this state matches.
        /// </summary>
        public bool WasFinal;

        /// <summary>
        /// Hash of the whole module, compared against later builds to detect whether anything
        /// changed.
        /// </summary>
        public Hash128 ModuleHash;

        public LibraryCompilationResultType Result;

        public Backend.Module BackendModule;

        // Due to how the method group hashing works, we need to track where we are storing the single method .ll files, as these later need to be depended on by the module .ll

        public string IntermediateOutputFolder;

        /// <summary>
        /// Options used when compiling method groups, kept so cached per-method results can be
        /// reused.
        /// </summary>
        public AotCompilerOptions MethodGroupAotOptions;

        /// <summary>
        /// linkName to IL method
        /// </summary>
        public readonly Dictionary<LinkName, MethodReference> LinkNamesToMethodReference = new Dictionary<LinkName, MethodReference>();

        /// <summary>
        /// linkName to IL method, hit for this compilation, don't need to recompile
        /// </summary>
        public readonly HashSet<LinkName> MethodCacheHits = new HashSet<LinkName>();

        /// <summary>
        /// linkName to IL method, didn't hit and needed to compile this time around
        /// </summary>
        public readonly HashSet<LinkName> CompiledMethods = new HashSet<LinkName>();

        /// <summary>
        /// Generated aot module to its mangled module name
        /// </summary>
        public readonly Dictionary<AotModule, LinkName> AotModuleToName = new Dictionary<AotModule, LinkName>();

        /// <summary>
        /// To render into final library file, keyed on mangled name of generated .ll file
        /// </summary>
        public readonly List<(LinkName, Hash128)> PerMethodHashes = new List<(LinkName, Hash128)>();

        /// <summary>
        /// Functions this library imports, grouped by a string key.
        /// </summary>
        public readonly Dictionary<string, List<LibraryFunctionImport>> ImportedFunctions = new Dictionary<string, List<LibraryFunctionImport>>();

        public readonly List<DisassemblyResult> Disassembly = new List<DisassemblyResult>();

        public readonly List<DiagnosticMessage> DiagnosticMessages = new List<DiagnosticMessage>();

        public readonly List<LogMessage> LogMessages = new List<LogMessage>();

        /// <summary>
        /// Set of IL opcodes seen while compiling, with each opcode recorded once.
        /// </summary>
        public readonly HashSet<Code> OpCodesUsed = new HashSet<Code>();

        public readonly CompilerStatistics Timings;
        private readonly CompilerTimingDisposer _timerDisposer;

        /// <summary>
        /// Starts the overall timer immediately, so the All timing covers the state's whole
        /// lifetime until FinishTimer.
        /// </summary>
        public LibraryCompilationState(GlobalContext globalContext)
        {
            Timings = new CompilerStatistics(globalContext.ProfileBegin, globalContext.ProfileEnd);
            _timerDisposer = Timings.Time(CompilerTimingType.All);
        }

        public void FinishTimer()
        {
            // Stops the All timer; call once, when compilation of this library is finished.
            _timerDisposer.Dispose();
        }
    }
}
