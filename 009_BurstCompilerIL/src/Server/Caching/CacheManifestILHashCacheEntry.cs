using Burst.Compiler.IL.Helpers;
using System.Collections.Generic;
using System.IO;

namespace Burst.Compiler.IL.Server.Caching
{
    /// <summary>
    /// Represents a link between a method and its IL hash, together with its transitive
    /// hash and the dependencies that went into it.
    /// </summary>
    public sealed class CacheManifestILHashCacheEntry : IEntry
    {
        /// <summary>
        /// The index in the manifest file where the originating assembly is.
        /// </summary>
        public int KeyAssemblyNameIndex { get; set; }

        /// <summary>
        /// The metadata token this IL hash links to.
        /// </summary>
        public int KeyMetadataToken { get; set; }

        /// <summary>
        /// The 128-bit hash identifying the method behind <see cref="KeyMetadataToken"/>.
        /// </summary>
        public Hash128 Key { get; set; }
        public Hash128 TransitiveHash { get; set; }

        public List<int> AssemblyDependencyIndices { get; set; } = new List<int>();

        public List<Hash128> TransitiveHashDependencies { get; set; } = new List<Hash128>();

        /// <summary>
        /// Layout: two Int32 key values, two hashes, the index list, then an Int32 count followed
        /// by that many hashes. Encode must keep the same order.
        /// </summary>
        public void Decode(BinaryReader reader)
        {
            KeyAssemblyNameIndex = reader.ReadInt32();
            KeyMetadataToken = reader.ReadInt32();
            Key = Hash128.FromBinaryReader(reader);
            TransitiveHash = Hash128.FromBinaryReader(reader);

            CacheManifestSerializationUtility.DecodeInt32List(reader, AssemblyDependencyIndices);

            // A negative or zero count leaves the loop unentered, so the list stays unchanged.
            int hashCount = reader.ReadInt32();
            for (int i = 0; i < hashCount; i++)
            {
                // Appends rather than clears, so decoding twice into the same instance duplicates
                // the dependencies.
                TransitiveHashDependencies.Add(Hash128.FromBinaryReader(reader));
            }
        }

        public void Encode(BinaryWriter writer)
        {
            writer.Write(KeyAssemblyNameIndex);
            writer.Write(KeyMetadataToken);
            Key.WriteTo(writer);
            TransitiveHash.WriteTo(writer);
            CacheManifestSerializationUtility.EncodeInt32List(writer, AssemblyDependencyIndices);

            writer.Write(TransitiveHashDependencies.Count);
            foreach (var dependencyHash in TransitiveHashDependencies)
            {
                dependencyHash.WriteTo(writer);
            }
        }

        public override string ToString()
        {
            // The token is shown as eight hex digits, so a token of 100663297 prints as
            // 0x06000001.
            return $"({KeyAssemblyNameIndex} 0x{KeyMetadataToken:X8}, {Key})";
        }
    }

}
