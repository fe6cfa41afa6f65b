/*
 * Models the files a code-signing step handles, each identified by an absolute path that is
 * checked at construction. Mach-O targets collect code directory hashes in a list, and bundle
 * targets add an identifier plus raw plist and signature bytes. Plain file targets carry a SHA-256
 * digest, and resource targets add a SHA-1 digest alongside it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Burst.Compiler.IL.CodeSign
{
    [System.Diagnostics.DebuggerDisplay("{Path}")]
    internal abstract class SignTarget
    {
        public readonly string Path;
        protected SignTarget(string path)
        {
            // Relative paths throw, so every target's Path is rooted before any derived value such
            // as BundlePath is computed from it.
            if (!System.IO.Path.IsPathRooted(path))
            {
                throw new ArgumentException("Sign target should be constructed with an absolute path. '" + path + "' is not an absolute path.", nameof(path));
            }

            Path = path;
        }
    }

    internal class MachOSignTarget : SignTarget
    {
        /// <summary>
        /// The list starts empty and has no setter, so callers add hashes to this one instance.
        /// </summary>
        public List<CodeDirectoryHash> CodeDirectoryHashes { get; } = new List<CodeDirectoryHash>();

        public MachOSignTarget(string path) : base(path) {}
    }

    class BundleSignTarget : MachOSignTarget
    {
        /// <summary>
        /// Three GetDirectoryName calls strip three levels, so /A/App.app/Contents/MacOS/App yields
        /// /A/App.app.
        /// </summary>
        public string BundlePath => System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Path)));
        public readonly string BundleIdentifier;
        public readonly byte[] PListFileContents;
        public readonly byte[] CodeSignatureFileContents;

        public BundleSignTarget(string path, string bundleIdentifier, byte[] plistFileContents, byte[] codeSignatureFileContents)
            : base(path)
        {
            BundleIdentifier = bundleIdentifier;
            PListFileContents = plistFileContents;
            CodeSignatureFileContents = codeSignatureFileContents;
        }
    }

    class FileSignTarget : SignTarget
    {
        public readonly byte[] SHA256Hash;

        public FileSignTarget(string path, byte[] sha256Hash) : base(path)
        {
            SHA256Hash = sha256Hash;
        }
    }

    class ResourceSignTarget : FileSignTarget
    {
        public readonly byte[] SHA1Hash;

        public ResourceSignTarget(string path, byte[] sha1Hash, byte[] sha256Hash) : base(path, sha256Hash)
        {
            SHA1Hash = sha1Hash;
        }
    }
}
