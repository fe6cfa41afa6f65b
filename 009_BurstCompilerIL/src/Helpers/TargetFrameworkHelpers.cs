/*
 * Maps a target framework to the name of its core runtime library. Any value other than the two
 * listed throws ArgumentException.
 */
using Burst.Backend;

namespace Burst.Compiler.IL.Helpers
{
    internal static class TargetFrameworkHelpers
    {
        public static string GetRuntimeLibaryNameFromTargetFramework(this TargetFramework targetFramework)
        {
            switch (targetFramework)
            {
                case TargetFramework.NetFramework:
                    return "mscorlib";
                case TargetFramework.CoreClr:
                    return "System.Private.CoreLib";
                default:
                    throw new System.ArgumentException($"Unsupported target framework: {targetFramework}");
            }
        }
    }
}
