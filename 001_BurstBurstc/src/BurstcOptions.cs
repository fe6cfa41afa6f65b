/*
 * Extends the compiler server options with debug-logging, no-cache and clear-cache flags and an
 * enable-guard switch that turns on guard asserts in release builds. Configure lets the base class
 * parse the arguments first, then rewrites the root assemblies and assembly folders from the
 * result. DumpTo writes the base settings and then echoes each enabled flag back as its
 * command-line switch.
 */
using System.IO;
using Burst.Compiler.IL;
using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Helpers;
using Burst.Compiler.IL.Server;
using Burst.Options;
using System;
namespace Burst.Burstc
{
    /// <summary>
    /// Implements CompilerServerOptions with additional options that enable debug logging, cache control and guard asserts
    /// </summary>
    public class BurstcOptions : CompilerServerOptions
    {
        // Identify a burstc process
        public const string BurstcSwitch = "+burstc";

        public bool ClearCache { get; set; } = false;

        public bool NoCache { get; set; } = false;

        public bool EnableDebugLogging { get; set; } = false;

        public override void ConfigureOption(OptionSet options)
        {
            base.ConfigureOption(options);
            options.Add("debug-logging", "Enables debug logging", s => EnableDebugLogging = true);
            options.Add("no-cache", "Clears the caches before starting compilation and doesn't save the cache when finished", s => NoCache = true);
            options.Add("clear-cache", "Clears the cache before starting compilation", s => ClearCache = true);
            options.Add("enable-guard", "Enable guard asserts. Default false", s =>
            {
                // This changes static state on Guard rather than on this options object, which is
                // why DumpTo reads Guard.EnableOnReleaseBuild instead of a property.
                Guard.EnableOnReleaseBuild = true;
                Guard.Initialize();
            });
        }

        public override void Configure(string[] args, OptionSet options = null)
        {
            base.Configure(args, options);
            // Clean Roots from .dll suffix
            for (var i = 0; i < RootAssemblies.Count; i++)
            {
                var root = RootAssemblies[i];
                // The original root, not newRoot, is kept for the checks below, because newRoot is
                // passed through a helper that may remove a .dll suffix.
                var newRoot = DirectoryUtil.GetFileNameWithoutDllExeIfPresent(root);

                // For example, a root of C:/libs/Game.dll adds C:/libs to AssemblyFolders once,
                // since the Contains check skips a folder that is already listed.
                RootAssemblies[i] = newRoot;

                // Add missing assembly folders from input files
                if (Path.IsPathRooted(root) && Path.HasExtension(root) && Path.GetExtension(root).ToLowerInvariant() == ".dll")
                {
                    var assemblyFolder = Path.GetDirectoryName(root);
                    if (!AssemblyFolders.Contains(assemblyFolder))
                    {
                        AssemblyFolders.Add(assemblyFolder);
                    }
                }
            }

            // Update AssemblyFolders to use Fullpath
            for (int i = 0; i < AssemblyFolders.Count; i++)
            {
                // This runs after the loop above so that folders taken from the roots are made
                // absolute too; relative entries resolve against the current working directory.
                AssemblyFolders[i] = Path.GetFullPath(AssemblyFolders[i]);
            }
        }

        public override void DumpTo(TextWriter debugWriter)
        {
            base.DumpTo(debugWriter);
            if (EnableDebugLogging)
            {
                debugWriter.WriteLine($"--debug-logging");
            }

            if (NoCache)
            {
                debugWriter.WriteLine($"--no-cache");
            }

            if (ClearCache)
            {
                debugWriter.WriteLine($"--clear-cache");
            }

            // Because the flag is static, this reports any earlier enabling in the process, not
            // only one made through this instance.
            if (Guard.EnableOnReleaseBuild)
            {
                debugWriter.WriteLine($"--enable-guard");
            }

        }
    }
}
