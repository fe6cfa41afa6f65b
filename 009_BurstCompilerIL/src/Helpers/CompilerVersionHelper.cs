/*
 * Returns the version GUID of the manifest module of the assembly holding this class, as a build
 * identifier.
 */
using System;

namespace Burst.Compiler.IL.Helpers
{
    internal static class CompilerVersionHelper
    {
        public static Guid GetCurrentBurstVersion()
        {
            return typeof(CompilerVersionHelper).Assembly.ManifestModule.ModuleVersionId;
        }
    }
}
