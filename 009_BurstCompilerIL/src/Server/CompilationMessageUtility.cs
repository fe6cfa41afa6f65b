/*
 * Builds the CompilationMessage envelopes the compiler server sends: one announcing the entry
 * points found, one reporting a compiled library, and one reporting progress. Each helper fills a
 * single nested message type and wraps it in a new CompilationMessage. Ids and name hashes are
 * converted to their string form before they go into the payload.
 */
using System;
using System.Collections.Generic;

namespace Burst.Compiler.IL.Server
{
    internal static class CompilationMessageUtility
    {
        /// <summary>
        /// The request count is the number of requests, but the hash list holds every method of
        /// every method group across all requests, so it can be longer than the count; a request
        /// with no groups adds no hashes.
        /// </summary>
        public static CompilationMessage CreateEntryPointsFoundMessage(CompilerServerOptions options, LibraryCompilationRequest[] libraryCompilationRequests)
        {
            var entryPointsFound = new CompilationMessage.Types.EntryPointsFoundMessage()
            {
                CompilationId = options.CompilationId.ToServerCompilationId(),
                NumLibraryCompilationRequests = libraryCompilationRequests.Length,
            };

            // Root assembly names come from the options, not from the requests.
            entryPointsFound.AssemblyNames.AddRange(options.RootAssemblies);
            foreach (var bundle in libraryCompilationRequests)
            {
                foreach (var group in bundle.MethodGroups)
                {
                    foreach (var method in group.Methods)
                    {
                        entryPointsFound.EncodedMethodNameHashes.Add(method.EncodedNameHash.ToString());
                    }
                }
            }

            return new CompilationMessage()
            {
                EntryPointsFound = entryPointsFound
            };
        }

        /// <summary>
        /// Copies the outcome of one library compilation into a LibraryCompiledMessage, remapping
        /// exported and imported functions field by field.
        /// </summary>
        public static CompilationMessage CreateLibraryCompiledMessage(LibraryCompiledEventArgs args)
        {
            var libraryCompiled = new CompilationMessage.Types.LibraryCompiledMessage()
            {
                CompilationId = args.CompilationId.ToServerCompilationId(),
                Successful = args.Successful,
                Stats = args.Stats.ToString(),
            };

            // LibraryPath is set only when present; otherwise the message keeps its default value.
            if (args.LibraryPath != null)
            {
                libraryCompiled.LibraryPath = args.LibraryPath;
            }

            libraryCompiled.ResultTypes.AddRange(args.ResultTypes);
            libraryCompiled.Disassembly.AddRange(args.Disassembly);

            foreach (var exportedFunc in args.ExportedFunctions)
            {
                libraryCompiled.ExportedFunctions.Add(new CompilationMessage.Types.LibraryExportedFunction()
                {
                    EncodedName = exportedFunc.EncodedName,
                    EncodedNameHash = exportedFunc.EncodedNameHash.ToString(),
                    LinkName = exportedFunc.LinkName,
                });
            }

            foreach (LibraryFunctionImport imp in args.ImportedFunctions)
            {
                libraryCompiled.ImportedFunctions.Add(new CompilationMessage.Types.LibraryImportedFunction()
                {
                    AssemblyName = imp.AssemblyName,
                    FullTypePath = imp.FullTypePath,
                    MethodName = imp.MethodName
                });
            }

            // Diagnostics and plain log messages share one Messages list, with diagnostics first
            // and logs after them in their own order; a log entry carries only a type and its
            // text.
            foreach (var diagnostic in args.DiagnosticMessages)
            {
                libraryCompiled.Messages.Add(diagnostic.ToServerMessage());
            }
            foreach (var log in args.LogMessages)
            {
                libraryCompiled.Messages.Add(new ServerMessage()
                {
                    Type = log.MessageType.ToServerMessageType(),
                    Message = log.Message,
                });
            }

            return new CompilationMessage()
            {
                LibraryCompiled = libraryCompiled
            };
        }

        /// <summary>
        /// Counts are copied as given with no scaling, e.g. 3 and 10 go out as Completed 3, Total
        /// 10.
        /// </summary>
        public static CompilationMessage CreateProgressMessage(int completed, int total)
        {
            return new CompilationMessage()
            {
                Progress = new CompilationMessage.Types.ProgressMessage()
                {
                    Completed = completed,
                    Total = total,
                },
            };
        }
    }
}
