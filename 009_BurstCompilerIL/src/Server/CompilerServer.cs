/*
 * Defines small data carriers for the compiler server. Crash event arguments bundle a job's name,
 * its assembly folders and names, the target and an exception into readonly fields. An immutable
 * log message pairs a message type with its text. An extension method maps each of three debug
 * logging modes to a fixed log prefix string.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Channels;
using Google.Protobuf;
using Grpc.Core;
using Mono.Cecil;

namespace Burst.Compiler.IL.Server
{
    /// <summary>
    /// Event arguments for crash events
    /// </summary>
    public sealed class JobCrashEventArgs : EventArgs
    {
        public readonly string JobName;
        public readonly string[] AssemblyFolders;
        public readonly string[] AssemblyNames;
        public readonly TargetKey Target;
        public readonly Exception Exception;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobName">Job name that crashed</param>
        /// <param name="assemblyFolders">The assembly folders</param>
        /// <param name="assemblyNames">The assembly names</param>
        /// <param name="target">The target failure</param>
        /// <param name="exception">Exception if any</param>
        public JobCrashEventArgs(string jobName, string[] assemblyFolders, string[] assemblyNames, TargetKey target, Exception exception)
        {
            // The arrays are stored by reference, so callers can still change their elements after
            // construction even though the fields are readonly.
            JobName = jobName;
            AssemblyFolders = assemblyFolders;
            AssemblyNames = assemblyNames;
            Target = target;
            Exception = exception;
        }
    }

    /// <summary>
    /// Because this is a readonly struct, a LogMessage is copied by value and neither field can
    /// change once the constructor has set it.
    /// </summary>
    public readonly struct LogMessage
    {
        public readonly LogMessageType MessageType;
        public readonly string Message;

        public LogMessage(LogMessageType messageType, string message)
        {
            MessageType = messageType;
            Message = message;
        }
    }

    public static class CompilerServerDebugLoggingModeExtensions
    {
        /// <summary>
        /// Returns the prefix for the given mode; for example, PersistentServer gives
        /// "burstpersistent".
        /// </summary>
        public static string GetLogPrefix(this CompilerServerDebugLoggingMode mode)
        {
            switch (mode)
            {
                case CompilerServerDebugLoggingMode.InEditor:
                    return "burst";
                case CompilerServerDebugLoggingMode.Burstc:
                    return "burstc";
                case CompilerServerDebugLoggingMode.PersistentServer:
                    return "burstpersistent";
                // Any other value, such as an integer cast to the enum, throws instead of yielding
                // a prefix.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
