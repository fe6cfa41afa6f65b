/*
 * Maps message severities one to one between the logging enum and the server enum in both
 * directions, so a value converted and then converted back comes out unchanged.
 */
using System;
using Burst.Compiler.IL.Server;

namespace Burst.Compiler.IL
{
    internal static class LogMessageTypeExtensions
    {
        public static ServerMessageType ToServerMessageType(this LogMessageType type)
        {
            // Only the four named severities map; any other value, such as an undefined integer
            // cast to the enum, throws ArgumentOutOfRangeException instead of falling back to a
            // default.
            return type switch
            {
                LogMessageType.Info => ServerMessageType.Info,
                LogMessageType.Warning => ServerMessageType.Warning,
                LogMessageType.Error => ServerMessageType.Error,
                LogMessageType.Debug => ServerMessageType.Debug,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public static LogMessageType ToLogMessageType(this ServerMessageType type)
        {
            // This is the exact inverse of ToServerMessageType, and it has the same throwing rule
            // for unmatched values.
            return type switch
            {
                ServerMessageType.Info => LogMessageType.Info,
                ServerMessageType.Warning => LogMessageType.Warning,
                ServerMessageType.Error => LogMessageType.Error,
                ServerMessageType.Debug => LogMessageType.Debug,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
