/*
 * Writes an integer to a hash builder as decimal text. Values 0 to 9 go in as one digit byte, for
 * example 7 becomes '7'. Other values are written as the string from ToString.
 */
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Hashing.Util
{
    internal static class Hash128BuilderExtensions
    {
        public static void WriteInt32AsString(this Hash128Builder builder, int value)
        {
            if (value >= 0 && value < 10)
            {
                builder.Write((byte) ('0' + value));
                return;
            }

            builder.Write(value.ToString());
        }
    }
}
