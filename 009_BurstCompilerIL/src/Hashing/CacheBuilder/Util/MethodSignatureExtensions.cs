/*
 * Reports whether a method signature uses an unsupported managed type. The return type uses the
 * stricter rule, which rejects strings, and parameters use the argument rule, which allows them.
 * Optionally, the first parameter of an instance signature is skipped.
 */
using System.Collections.Immutable;
using System.Reflection.Metadata;
using Burst.Compiler.IL.Hashing.Types;

namespace Burst.Compiler.IL.Hashing.CacheBuilder.Util
{
    internal static class MethodSignatureExtensions
    {
        public static bool IsManagedTainted(this in MethodSignature<ILType> signature, bool ignoreThis = false)
        {
            var genericContext = signature.ReturnType;
            if (genericContext.IsNonSupportedGCType())
                return true;

            var isInstance = ((signature.Header.Attributes & SignatureAttributes.Instance) != 0);

            foreach (var parameterType in signature.ParameterTypes)
            {
                // The first parameter is skipped only when both ignoreThis and the instance flag
                // are set. Clearing isInstance after the first pass means no later parameter is
                // skipped.
                if (!(isInstance & ignoreThis))
                {
                    if (parameterType.IsNonSupportedArgumentGCType())
                    {
                        return true;
                    }
                }

                isInstance = false;
            }

            return false;
        }
    }
}
