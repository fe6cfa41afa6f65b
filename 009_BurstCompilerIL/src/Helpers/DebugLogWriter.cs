/*
 * Appends debug messages to a file in a directory under the current working directory, dropping
 * any message whose level exceeds the configured maximum. Each line gets a timestamp and the
 * thread id as a prefix. Exceptions raised while opening or writing the file are swallowed.
 */
using System;
using System.IO;
using System.Threading;

namespace Burst.Compiler.IL.Helpers
{
    internal sealed class DebugLogWriter : IDisposable
    {
        /// <summary>
        /// Both separators are used so that each line gets its own prefix.
        /// </summary>
        private static readonly string[] MessageLineSeparators = new string[] { Environment.NewLine, "\n" };

        private readonly DebugLogLevel _maxLevel;

        private readonly StreamWriter _writer;

        public DebugLogWriter(DebugLogLevel maxLevel, string fileName, string logDir = "Logs")
        {
            _maxLevel = maxLevel;
            var logDirPath = Path.Combine(Environment.CurrentDirectory, logDir);
            var logFilePath = Path.Combine(logDirPath, fileName);
            
            try
            {
                if (!Directory.Exists(logDirPath))
                {
                    Directory.CreateDirectory(logDirPath);
                }
                // If opening fails, _writer stays null and Log returns at once.
                _writer = new StreamWriter(logFilePath);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void Log(DebugLogLevel level, string message)
        {
            if (_writer == null)
            {
                return;
            }

            if (level > _maxLevel)
            {
                return;
            }

            try
            {
                var lines = message.Split(MessageLineSeparators, StringSplitOptions.None);
                // The lock keeps one message's lines together across threads, and they all share
                // one prefix.
                lock (_writer)
                {
                    var prefix = $"{DateTimeHelper.ToStringWithMilliseconds(DateTime.Now)} {Thread.CurrentThread.ManagedThreadId,3}> ";
                    for (var i = 0; i < lines.Length; i++)
                    {
                        _writer.WriteLine(prefix + " " + lines[i]);
                    }
                    _writer.Flush();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        
        public void Dispose()
        {
            _writer?.Dispose();
        }
    }
}
