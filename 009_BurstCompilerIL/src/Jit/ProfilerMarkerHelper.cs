using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Burst.Compiler.IL.Jit
{
    /// <summary>
    /// Provides access to the Profiler.BeginSample/EndSample calls in CoreCLR.
    /// </summary>
    internal sealed class ProfilerMarkerHelper : IDisposable
    {
        private readonly CallbackStubManager _callbackStubManager;
        private readonly ChromeTracingWriter? _tracingWriter;
        private ProfileBeginCallbackDelegate? _profileBeginCallback;
        private ProfileEndCallbackDelegate? _profileEndCallback;
        private readonly object _lockObject = new object();

        public ProfilerMarkerHelper(CallbackStubManager callbackStubManager)
        {
            _callbackStubManager = callbackStubManager;

            bool traceEnabled = Environment.GetEnvironmentVariable("UNITY_BURST_TRACING_ENABLED") != null;
            traceEnabled = false;
            _tracingWriter = traceEnabled ? new ChromeTracingWriter() : null;
        }

        /// <summary>
        /// Requests compiler callbacks supporting profiler markers for Unity profiler integration and chrome profiling integration (via
        /// https://docs.google.com/document/d/1CvAClvFfyA5R-PhYUmn5OOQtYMH4h6I0nSsKchNAySU/edit#).
        /// A profiler implementation can choose to track the two events produced to form a timeline.
        /// </summary>
        /// <param name="beginFunctionPointer">The "begin" callback, native function pointer in a format suitable for
        /// <see cref="Marshal.GetDelegateForFunctionPointer(IntPtr, Type)"/> to support insertion into jit-compiled code.</param>
        /// <param name="endFunctionPointer">The "end" callback, native function pointer in a format suitable for
        /// <see cref="Marshal.GetDelegateForFunctionPointer(IntPtr, Type)"/> to support insertion into jit-compiled code.</param>
        public void SetProfileCallbacks(IntPtr beginFunctionPointer, IntPtr endFunctionPointer)
        {
            // The cast selects the private nullable overload, which also handles clearing the
            // callbacks.
            SetProfileCallbacks(beginFunctionPointer, (IntPtr?)endFunctionPointer);
        }

        private void SetProfileCallbacks(IntPtr? beginFunctionPointer, IntPtr? endFunctionPointer)
        {
            // The same lock guards Begin and End, so the callbacks cannot be swapped while a
            // marker call is in progress.
            lock (_lockObject)
            {
                // Both pointers must be present to install callbacks. If either is missing, both
                // are cleared, so Begin and End are never installed alone.
                if (beginFunctionPointer.HasValue && endFunctionPointer.HasValue)
                {
                    // The delegates wrap stub addresses from the manager, not the raw host
                    // pointers. Repeated calls with the same pointer reuse the same stub.
                    var beginStub = _callbackStubManager.GetOrCreate(beginFunctionPointer.Value);
                    var endStub = _callbackStubManager.GetOrCreate(endFunctionPointer.Value);

                    var beginForwardingPointer = beginStub.Address;
                    var endForwardingPointer = endStub.Address;

                    _profileBeginCallback = Marshal.GetDelegateForFunctionPointer<ProfileBeginCallbackDelegate>(beginForwardingPointer);
                    _profileEndCallback = Marshal.GetDelegateForFunctionPointer<ProfileEndCallbackDelegate>(endForwardingPointer);
                }
                else
                {
                    _profileBeginCallback = null;
                    _profileEndCallback = null;
                }
            }
        }

        public void Begin(string markerName, string? metadataName = null, string? metadataValue = null)
        {
            lock (_lockObject)
            {
                _profileBeginCallback?.Invoke(markerName, metadataName, metadataValue);
                _tracingWriter?.Begin(markerName, metadataName, metadataValue);
            }
        }

        public void End(string markerName)
        {
            lock (_lockObject)
            {
                _profileEndCallback?.Invoke(markerName);
                _tracingWriter?.End(markerName);
            }
        }

        public void Reset()
        {
            // Monitor locks are reentrant, so the nested lock taken inside SetProfileCallbacks
            // does not deadlock here.
            lock (_lockObject)
            {
                // reset callbacks
                SetProfileCallbacks(null, null);

                // reset profiling data
                _tracingWriter?.Reset();
            }
        }

        public void Dispose()
        {
            // Only the writer is released here. The installed callbacks are left unchanged.
            _tracingWriter?.Dispose();
        }

        /// <summary>
        /// Cdecl must match the calling convention of the host's native begin and end functions.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ProfileBeginCallbackDelegate(string markerName, string? metadataName, string? metadataValue);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ProfileEndCallbackDelegate(string markerName);

        /// <summary>
        /// ChromeTracingWriter outputs profile logs from burst that match the Chrome Tracing format. 
        /// Guide to the format: https://docs.google.com/document/d/1CvAClvFfyA5R-PhYUmn5OOQtYMH4h6I0nSsKchNAySU/edit#
        /// </summary>
        internal sealed class ChromeTracingWriter : IDisposable
        {
            private StreamWriter? _output;
            private static int _counter;
            private bool _writtenFirstEntry;
            private readonly object _lockObject = new object();

            public ChromeTracingWriter()
            {
                Start();
            }

            public void Begin(string markerName, string? metadataName, string? metadataValue)
            {
                lock (_lockObject)
                {
                    WriteEvent("B", markerName, metadataName, metadataValue);
                }
            }

            public void End(string markerName)
            {
                lock (_lockObject)
                {
                    WriteEvent("E", markerName, null, null);
                }
            }

            public void Reset()
            {
                lock (_lockObject)
                {
                    Close();
                    Start();
                }
            }

            public void Dispose()
            {
                Close();
            }

            private void WriteEvent(string type, string name, string? metadataName, string? metadataValue)
            {
                if (_output == null)
                {
                    return;
                }

                const string category = "-";
                // Converts Stopwatch ticks to microseconds, the unit the "ts" field expects.
                // Multiplying before dividing keeps sub-tick precision, and doing it in double keeps
                // the product from overflowing long on high-frequency timers: with a Frequency of
                // 10,000,000 and 25,000,000 ticks, the result is 2,500,000 µs.
                long timestamp = (long)(Stopwatch.GetTimestamp() * 1000.0 * 1000.0 / Stopwatch.Frequency); // convert to microseconds
                var threadId = Thread.CurrentThread.ManagedThreadId;
                // Backslashes are doubled and quotes escaped so that names such as file paths stay
                // valid inside a JSON string literal.
                name = name.Replace("\\", "\\\\").Replace("\"", "\\\"");

                // A comma goes before every entry except the first, so the file stays a valid JSON
                // array. Start clears this flag for each new file.
                if (_writtenFirstEntry)
                {
                    _output.Write(",");
                }

                string metadataDefinition = "";
                if (metadataName != null)
                {
                    // The "args" object is added only when a metadata name is given. A null value
                    // is written as an empty string. Both are escaped like the name.
                    metadataName = metadataName.Replace("\\", "\\\\").Replace("\"", "\\\"");
                    metadataValue = metadataValue?.Replace("\\", "\\\\").Replace("\"", "\\\"");
                    metadataDefinition = ", \"args\": { \"" + metadataName + "\": \"" + metadataValue + "\" }";
                }

                _output.WriteLine($"{{\"name\": \"{name}\", \"cat\": \"{category}\", \"ph\": \"{type}\", \"ts\": {timestamp}, \"pid\": 1, \"tid\": {threadId}{metadataDefinition}}}");
                _writtenFirstEntry = true;
            }

            private void Close()
            {
                // Writes the closing bracket that matches the "[" written by Start, then flushes
                // and closes the file.
                _output!.WriteLine("]");
                _output!.Flush();
                _output!.Close();
            }

            private void Start()
            {
                string logFilename = "BurstProfiling";
                // This path is relative to the process's current working directory.
                var directory = Path.GetFullPath($"Logs");
                Directory.CreateDirectory(directory);
                // Interlocked.Increment returns the new value, so subtracting one numbers the
                // files from zero (BurstProfiling0.log, then BurstProfiling1.log). The counter is
                // static, so every writer instance and every Reset takes the next number.
                var counter = Interlocked.Increment(ref _counter) - 1; // The counter increments before it is consumed, so we have to go back one
                var path = Path.Combine(directory, $"{logFilename}{counter}.log");
                // Passing false overwrites any existing file with the same number.
                _output = new StreamWriter(path, false);
                // Opens the JSON array. Entries follow, one per line.
                _output.WriteLine("[");
                _writtenFirstEntry = false;
            }
        }
    }
}
