/*
 * Writes a string into a shared byte buffer as null-terminated UTF-8, and swaps in a larger array
 * through the ref parameter when the current one is too small.
 */
using System.Text;


namespace Burst.Compiler.IL.Server
{
    internal sealed class CallbackHelper
    {
        public static void UpdateBufferFromString(string str, ref byte[] buffer)
        {
            if (str == null)
            {
                // A null string becomes an empty C string, so the buffer must already hold at
                // least one byte.
                buffer[0] = 0;
            }
            else
            {
                var maxSize = Encoding.UTF8.GetByteCount(str);
                if (maxSize + 1 >= buffer.Length)
                {
                    buffer = new byte[maxSize + 1];
                }
                Encoding.UTF8.GetBytes(str, 0, str.Length, buffer, 0);
                buffer[maxSize] = 0;
            }
        }
    }
}
