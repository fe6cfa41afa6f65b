/*
 * Reads a serialized string from a metadata blob as a Utf8String: a compressed-integer length
 * gives a string at the reader's current pointer, a 0xFF marker gives a null string, and anything
 * else throws.
 */
using System;
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheBuilder.Util
{
    internal static class BlobReaderExtensions
    {
        public static unsafe Utf8String ReadSerializedUtf8String(this BlobReader blobReader)
        {
            if (blobReader.TryReadCompressedInteger(out var length))
            {
                var str = new Utf8String(blobReader.CurrentPointer, length);
                return str;
            }
            else if (blobReader.ReadByte() == 0xFF)
            {
                return new Utf8String(null, 0);
            }
            else
            {
                throw new InvalidOperationException("Invalid serialized string");
            }
        }
    }
}
