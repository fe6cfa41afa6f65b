/*
 * Immutable pair of the outcome of loading a hash cache, as ResultType, and the runtime hashing
 * results returned with it.
 */
using Burst.Compiler.IL.Hashing.Storage;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    public readonly struct HashCacheLoadResult
    {
        public readonly HashCacheLoadResultType ResultType;

        public readonly ILHashingResultRuntime HashingResult;

        public HashCacheLoadResult(HashCacheLoadResultType resultType, ILHashingResultRuntime hashingResult)
        {
            ResultType    = resultType;
            HashingResult = hashingResult;
        }
    }
}
