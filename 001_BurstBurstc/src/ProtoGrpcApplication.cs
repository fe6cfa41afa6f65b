using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Burst.Backend;
using Burst.Compiler.IL;
using Burst.Compiler.IL.Aot;
using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Server;
using Burst.Options;
using Grpc.Core;

namespace Burst.Burstc
{
    // Main application class instance of burstc with grpc
    public class BurstcApp
    {
        /// <summary>
        /// Parsed options. The constructor installs DynamicDump on them, and CompileAndLink may
        /// overwrite BackendName.
        /// </summary>
        private BurstcOptions _options;

        /// <summary>
        /// Results also serves as the lock for Crashes and Crashed, because the JobCrashed handler
        /// can run on another thread.
        /// </summary>
        public readonly List<LibraryCompiledEventArgs> Results = new List<LibraryCompiledEventArgs>();

        public readonly List<JobCrashEventArgs> Crashes = new List<JobCrashEventArgs>();

        public bool Successful { get; private set; }

        public bool Crashed { get; private set; }

        /// <summary>
        /// Entry point. Option errors exit with 1. A missing SDK with
        /// BURST_SILENT_FAIL_IF_SDK_MISSING set exits with 0. Otherwise the exit code comes from
        /// Exit().
        /// </summary>
        public static void Start(string[] args)
        {
            try
            {
                // Parse all options
                var options = new BurstcOptions();
                options.Configure(args);

                // Arguments checks and conditions:
                // To be consistent, we don't want to allow the default target=auto for a player
                // as we don't want to produce different build depending on where the compilation
                // is happening (if compiled from an editor or building a player)
                if (options.CompilationId.IsPlayerCompilationId)
                {
                    // For a player build, an empty target list counts as auto, so at least one
                    // explicit non-auto target is required.
                    if (options.Targets.Count == 0 || options.Targets.Contains(TargetCpu.Auto))
                    {
                        throw new OptionException("Default --target=auto is not supported. You must specify a valid CPU target", "--target");
                    }
                }

                if (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("BURST_SILENT_FAIL_IF_SDK_MISSING")))
                {
                    try
                    {
                        // If BURST_SILENT_FAIL_IF_SDK_MISSING is set, try determining whether we have the required SDKs available
                        // If the SDKs are not available, silently fail the build and allow loaders to use JIT
                        AotNativeLink.DetermineLLVMBackend(options);
                    }
                    // This means we would not be able to link at the end, so might as well skip now
                    // Don't need to silently exit, the fallback will have already occurred
                    catch (AotLinkerException)
                    {
                        // Exit code 0 lets the build continue without this native output.
                        Environment.Exit(0);
                    }
                }

                // Create cccompiler with the parsed options
                var burstc = new BurstcApp(options);
                burstc.CompileAndLink(); // start compilation
                burstc.Exit();
            }
            catch (OptionException e)
            {
                Console.WriteLine(e);
                Environment.Exit(1);
            }
        }

        public BurstcApp(BurstcOptions options)
        {
            _options = options;
            // Each dump prints a header line with its flags, then the dumped text.
            _options.DynamicDump = (flags, s) => Console.WriteLine($"------- {flags}\n{s}");
        }

        public void Exit()
        {
            // A crash takes precedence over failure: -1 crash, 0 success, 1 failure. Successful is
            // set only by CompileAndLink, so calling this before it returns 1.
            Environment.Exit(Crashed ? -1 : Successful ? 0 : 1);
        }

        public void CompileAndLink()
        {
            var stopWatch = Stopwatch.StartNew();

            Results.Clear();
            // Starts true; any failed library clears it, and nothing sets it back.
            Successful = true;

            CompilerServer server = null;
            try
            {
                // --no-cache also wipes the existing cache. A delete error, such as the directory
                // not existing, is ignored.
                if (_options.ClearCache || _options.NoCache)
                {
                    try
                    {
                        Directory.Delete(_options.CacheDirectory, true);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }

                server = new CompilerServer(new CompilerServerInitializationOptions(0, _options.CacheDirectory, _options.EnableDebugLogging))
                {
                    DisableCaching = _options.NoCache
                };

                using (var resetEvent = new ManualResetEventSlim())
                {
                    // Crash events may arrive from server threads, so they are recorded under the
                    // shared lock.
                    server.JobCrashed += (_, result) =>
                    {
                        lock (Results)
                        {
                            Crashed = true;
                            Crashes.Add(result);
                        }
                    };

                    // The backend is only resolved when linking. An AotLinkerException from here
                    // lands in the outer catch and counts as a crash.
                    if (!_options.NoLink)
                    {
                        var backendName = AotNativeLink.DetermineLLVMBackend(_options);
                        if (!String.IsNullOrEmpty(backendName) && backendName != _options.BackendName)
                        {
                            _options.BackendName = backendName;
                            Console.WriteLine("Overriding backend due to platform constraints : '" + _options.BackendName + "'");
                        }
                    }

                    // Built after the backend override so the request carries the final
                    // BackendName.
                    var request = new CompilationRequest(_options);

                    // Execute compilation in parallel
                    var compilationTask = Task.Run(
                    async () =>
                    {
                        try
                        {
                            var serverStreamWriter = new InProcessServerStreamWriter<CompilationMessage>();

                            // The writer is completed whether Compile succeeds or fails, so the
                            // read loop below always ends; a failure is then rethrown by serverTask.
                            var serverTask = server.Compile(request, serverStreamWriter, CancellationToken.None).ContinueWith(t => { serverStreamWriter.Complete(); t.GetAwaiter().GetResult(); });

                            await foreach (var message in serverStreamWriter.ReadAllAsync())
                            {
                                switch (message.MessageType)
                                {
                                    case CompilationMessageType.Empty:
                                        break;
                                    case CompilationMessageType.EntryPointsFound:
                                        PrintEntryPointsFoundInfo(message.EntryPointsFound);
                                        break;
                                    case CompilationMessageType.LibraryCompiled:
                                        LibraryCompilationComplete(message.LibraryCompiled);
                                        break;
                                    default:
                                        // Any message type not handled above throws here, ending
                                        // the read loop.
                                        throw new InvalidOperationException();
                                }
                            }

                            await serverTask; // ensure we rethrow the exception on bad path

                        }
                        finally
                        {
                            // Always signalled, so the Wait below cannot hang even when the loop
                            // throws.
                            resetEvent.Set();
                        }
                    });

                    // Wait for compilation to finish
                    resetEvent.Wait();

                    foreach (var crash in Crashes)
                    {
                        Console.WriteLine($"Job '{crash.JobName}' crashed with:\n{crash.Exception}");
                    }

                    // Rethrows a failure of the compilation task into the catch below.
                    compilationTask.GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                // Any setup or compile exception is reported as an internal error and gives exit
                // code -1.
                Console.WriteLine($"Internal burstc error:\n{e}");
                Crashed = true;
            }
            finally
            {
                // server is still null if its construction threw.
                server?.Shutdown();
                if (_options.LogTimings)
                {
                    // Right-aligned in 7 characters, e.g. 1234 prints "   1234ms".
                    Console.WriteLine($"Total end-to-end time: {stopWatch.ElapsedMilliseconds,7:0}ms");
                }
            }
        }

        internal static void PrintEntryPointsFoundInfo(FoundEntryPointsEventArgs result)
        {
            Console.WriteLine($"Starting {result.LibraryCompilationRequests.Length} library requests");
        }

        private void LibraryCompilationComplete(LibraryCompiledEventArgs result)
        {
            // A single failed library makes the whole run fail.
            if (!result.Successful)
            {
                this.Successful = false;
            }

            foreach (var diagnostic in result.DiagnosticMessages)
            {
                Console.WriteLine(diagnostic);
            }

            foreach (var logMessage in result.LogMessages)
            {
                Console.WriteLine($"{logMessage.MessageType}: {logMessage.Message}");
            }

            if (_options.LogTimings)
            {
                Console.WriteLine(result.Stats);
            }

            // Shares the lock with the crash handler.
            lock (Results)
            {
                Results.Add(result);
            }
        }
    }

    public class JobCrashException : Exception
    {
        private readonly JobCrashEventArgs _args;

        internal JobCrashException(JobCrashEventArgs args)
        {
            _args = args;
        }

        public override string Message => $"Job '{_args.JobName}' failed with:\n{_args.Exception}";
    }
}
