using System.Collections.Generic;
using System.IO;

namespace Burst.Compiler.IL.Server.Caching
{
    /// <summary>
    /// Represents a method's configuration, its options string and a list of the original
    /// methods that share the same options string.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For one set of options we end up compiling many methods, potentially with
    /// the same or very similar options string. Options strings encode function
    /// pointer specialization indexes on the arguments and return values and more.
    /// </para>
    /// <para>
    /// Option strings don't distinguish by source location, but for common types
    /// for an assembly method we usually get the exact same configuration, so just
    /// looking up by method configuration doesn't work well.
    /// </para>
    /// <para>
    /// Instead we group methods in the manifest by configuration and then consider
    /// the whole group a cache hit (or not).
    /// </para>
    /// </remarks>
    internal sealed class CacheManifestMethodGroupEntry : IEntry
    {
        /// <summary>
        /// Gets or sets the Options string for all methods in this group.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For one set of options we end up compiling many methods, with the
        /// same (or very similar) options string. Options strings encode function
        /// pointer specialization indexes on the arguments and return values and more.
        /// </para>
        /// <para>
        /// Option strings doesn't distinguish by source location but for common types
        /// for an assembly method we usually get the exact same configuration, so just
        /// looking up by configuration doesn't work well.
        /// </para>
        /// <para>
        /// Instead we group methods in the manifest by configuration and then consider
        /// the whole group a cache hit (or not).
        /// </para>
        /// </remarks>
        public string Options { get; set; }

        /// <summary>
        /// Reads fields in the same order Encode writes them: the options string first, then the
        /// method entries, so any change must be made to both methods together.
        /// </summary>
        public void Decode(BinaryReader reader)
        {
            Options = reader.ReadString();
            // Appends to the existing Methods list rather than replacing it, so decoding into a
            // reused entry keeps the earlier methods.
            CacheManifestSerializationUtility.DecodeEntries(reader, Methods);
        }

        /// <summary>
        /// BinaryWriter.Write(string) throws on a null string, so Options must be set before
        /// encoding; an empty string round-trips as empty.
        /// </summary>
        public void Encode(BinaryWriter writer)
        {
            writer.Write(Options);
            CacheManifestSerializationUtility.EncodeEntries(writer, Methods);
        }

        /// <summary>
        /// Starts as an empty list so that encoding a group with no methods still writes a valid
        /// entry.
        /// </summary>
        public List<CacheManifestMethodEntry> Methods { get; set; } = new List<CacheManifestMethodEntry>();
    }
}
