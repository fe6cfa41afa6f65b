/*
 * Holds an assembly's full name and last write time as one manifest entry, which Encode writes and
 * Decode reads back in the same field order.
 */
using System;
using System.IO;

namespace Burst.Compiler.IL.Server.Caching
{
    internal sealed class CacheManifestAssemblyEntry : IEntry
    {
        public string FullName { get; set; }

        public DateTime LastWriteTime{ get; set; }

        public void Decode(BinaryReader reader)
        {
            FullName = reader.ReadString();
            LastWriteTime = DateTime.FromBinary(reader.ReadInt64());
        }

        public void Encode(BinaryWriter writer)
        {
            writer.Write(FullName);
            // ToBinary keeps the DateTimeKind, so FromBinary in Decode restores it.
            writer.Write(LastWriteTime.ToBinary());
        }
    }
}
