/*
 * Pairs a backend value with its IL type, and the implicit conversion lets it be passed wherever a
 * plain backend Value is expected, dropping the type.
 */
using Burst.Backend;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL
{
    public struct NativeValue
    {
        public NativeValue(Value backendValue, ILType type)
        {
            BackendValue = backendValue;
            Type = type;
        }

        public Value BackendValue { get; }

        public ILType Type { get; }

        public static implicit operator Value(NativeValue value) => value.BackendValue;
    }
}
