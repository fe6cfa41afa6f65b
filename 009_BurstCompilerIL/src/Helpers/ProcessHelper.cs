/*
 * Launches external executables, streams their output and returns the exit code. Run starts the
 * process with redirected streams, forwards each non-blank stdout and stderr line to the given
 * writers or the console, and waits for exit. On non-Windows hosts, RunNative first runs a shell
 * command that makes a rooted executable path runnable, then calls Run. Under Mono, RunManaged
 * relaunches the current host executable with the target path placed before the original
 * arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using Burst.Backend;

namespace Burst.Compiler.IL.Helpers
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Returns the child's exit code. Any exception from starting or waiting is written to the
        /// error writer and rethrown as InvalidOperationException, with the full command line in
        /// its message.
        /// </summary>
        private static int Run(
            string exePath,
            CommandLineArguments arguments,
            string? workingDirectory = null,
            TextWriter? consoleOut = null,
            TextWriter? consoleErr = null,
            (string, string)[]? additionalEnvironment = null)
        {
            var info = new ProcessStartInfo(exePath)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                Arguments = arguments.ToString()
            };

            if (workingDirectory != null)
            {
                info.WorkingDirectory = workingDirectory;
            }

            if (additionalEnvironment != null)
            {
                foreach (var (envVar, value) in additionalEnvironment)
                {
                    // Add is used rather than an indexer, so a name already in the inherited
                    // environment, or repeated in the array, throws here, before the try block.
                    info.EnvironmentVariables.Add(envVar, value);
                }
            }

            var process = new Process { StartInfo = info };

            // The writers are resolved before the handlers are attached, because the lambdas
            // capture these variables.
            consoleOut = consoleOut ?? Console.Out;
            consoleErr = consoleErr ?? Console.Error;

            process.OutputDataReceived += (sender, eventArgs) =>
            {
                // Blank lines are dropped, and so is the null Data that marks the end of the
                // stream.
                if (string.IsNullOrWhiteSpace(eventArgs.Data))
                {
                    return;
                }
                consoleOut.WriteLine(eventArgs.Data);
            };

            process.ErrorDataReceived += (sender, eventArgs) =>
            {
                if (string.IsNullOrWhiteSpace(eventArgs.Data))
                {
                    return;
                }
                consoleErr.WriteLine(eventArgs.Data);
            };

            var exitCode = 0;

            try
            {
                process.Start();

                // Asynchronous reading can only begin after Start, and it keeps full pipes from
                // blocking the child.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // The parameterless WaitForExit also waits for the redirected output to be fully
                // read before ExitCode is taken.
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            catch (Exception ex)
            {
                var message = $"Error while executing command: {exePath} {arguments}";
                consoleErr.WriteLine(message);
                throw new InvalidOperationException(message, ex);
            }
            finally
            {
                // Close in finally releases the process handle whether the launch succeeded or
                // threw.
                process.Close();
            }

            return exitCode;
        }

        public static int RunNative(
            string exePath,
            CommandLineArguments arguments,
            string? workingDirectory = null,
            TextWriter? consoleOut = null,
            TextWriter? consoleErr = null,
            (string, string)[]? additionalEnvironment = null)
        {
            // path with spaces returned by UnmanagedLibrary must be escaped here so argumnt can be parsed by exePath call properly
            if (UnmanagedLibrary.GetHostPlatform() != TargetPlatform.Windows_x64 && Path.IsPathRooted(exePath))
            {
                var escapedPath = CommandLineArguments.EscapeForShell(exePath, true);
                var ar = new CommandLineArguments(null, false);
                ar.Add("-c");
                // The test-and-chmod form leaves the file untouched when it is already executable.
                // The escaped path appears twice within the single -c script.
                ar.AddShell("[ ! -x " + escapedPath + " ] && chmod 755 " + escapedPath);
                // Make the executable runnable first; a failure here is ignored and the launch below is tried anyway.
                Run("sh", ar, workingDirectory, consoleOut, consoleErr, additionalEnvironment);
            }

            return Run(exePath, arguments, workingDirectory, consoleOut, consoleErr, additionalEnvironment);
        }

        public static int RunManaged(
            string exePath,
            CommandLineArguments arguments,
            string? workingDirectory = null,
            TextWriter? consoleOut = null,
            TextWriter? consoleErr = null,
            (string, string)[]? additionalEnvironment = null)
        {
            if (MonoHelper.IsMono)
            {
                var newArgs = new CommandLineArguments(null, false);
                // The target path becomes the first argument to the host, followed by every
                // original argument in order.
                newArgs.AddPath(exePath);
                foreach (var arg in arguments.Arguments())
                {
                    newArgs.Add(arg);
                }

                arguments = newArgs;

                // The process's own main module is the runtime executable, so the target runs on
                // the same host.
                exePath = Process.GetCurrentProcess().MainModule.FileName;

                // When hosted inside the Unity editor, use the Mono runtime shipped with it
                if (exePath.EndsWith("Unity.exe"))
                {
                    exePath = Path.Combine(Path.GetDirectoryName(exePath), "Data", "MonoBleedingEdge", "bin", "mono.exe");
                }
            }

            return Run(exePath, arguments, workingDirectory, consoleOut, consoleErr, additionalEnvironment);
        }
    }
}
