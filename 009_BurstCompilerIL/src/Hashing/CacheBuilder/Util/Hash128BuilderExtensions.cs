/*
 * Hashes a Utf8String by passing its pointer and length to the Hash128Builder's raw write.
 */
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.CacheBuilder.Util
{
    internal static class Hash128BuilderExtensions
    {
        public static unsafe void Write(this Hash128Builder builder, in Utf8String value)
        {
            builder.Write(value.Pointer, value.Length);
        }

    }
}
