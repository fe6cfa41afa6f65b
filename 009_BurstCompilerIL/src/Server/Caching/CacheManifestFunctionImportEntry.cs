/*
 * Holds one function import's assembly name, type path and method name, which Encode writes and
 * Decode reads as three strings in the same order.
 */
using System.IO;

namespace Burst.Compiler.IL.Server.Caching
{
    /// <summary>
    /// A cached function import entry.
    /// </summary>
    public sealed class CacheManifestFunctionImportEntry : IEntry
    {
        public string AssemblyName { get; set; }
        public string FullTypePath { get; set; }
        public string MethodName { get; set; }

        public void Decode(BinaryReader reader)
        {
            AssemblyName = reader.ReadString();
            FullTypePath = reader.ReadString();
            MethodName = reader.ReadString();
        }

        public void Encode(BinaryWriter writer)
        {
            // BinaryWriter length-prefixes each string, so no separators are needed, and a null
            // property throws here.
            writer.Write(AssemblyName);
            writer.Write(FullTypePath);
            writer.Write(MethodName);
        }
    }
}
