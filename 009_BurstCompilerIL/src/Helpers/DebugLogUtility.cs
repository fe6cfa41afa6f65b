/*
 * Reads UNITY_BURST_DEBUG once, during type initialization, into a nullable debug log level.
 */
using System;

namespace Burst.Compiler.IL.Helpers
{
    internal static class DebugLogUtility
    {
        public static readonly DebugLogLevel? DebugLogLevel;

        static DebugLogUtility()
        {
            var debug = Environment.GetEnvironmentVariable("UNITY_BURST_DEBUG");
            if (debug != null)
            {
                // Non-numeric, zero or negative values leave the level null, so "3" yields level 3
                // but "0" or "abc" yields none.
                if (int.TryParse(debug, out var debugLevel) && debugLevel > 0)
                {
                    DebugLogLevel = (DebugLogLevel) debugLevel;
                }
            }
        }
    }
}
