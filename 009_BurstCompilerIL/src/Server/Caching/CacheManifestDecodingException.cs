using System;

namespace Burst.Compiler.IL.Server.Caching
{
    /// <summary>
    /// Thrown if we were unable to decode a cache manifest.
    /// </summary>
    public class CacheManifestDecodingException : Exception
    {
        /// <summary>
        /// Use the overload with an inner exception when wrapping a read failure, so the original
        /// cause is kept.
        /// </summary>
        public CacheManifestDecodingException(string msg) : base(msg)
        {
        }

        public CacheManifestDecodingException(string msg, Exception innerException) : base(msg, innerException)
        {
        }
    }
}
