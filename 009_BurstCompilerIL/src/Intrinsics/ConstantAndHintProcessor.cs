/*
 * Lowers calls on the `Constant` and `Hint` types in `Unity.Burst.CompilerServices` to backend
 * intrinsics, with `Call` choosing the intrinsic by method name. `IsHandling` accepts every method
 * of those two types, so `Call` must cover any name they declare. `TryInterpret` recognizes only
 * `IsConstantExpression` and reports it as unsupported.
 */
using Burst.Backend;
using Burst.Compiler.IL.Interpreter;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Intrinsics
{
    public class ConstantAndHintProcessor : ProcessorCallBase, IProcessorInterpret
    {
        public ConstantAndHintProcessor(ILCompiler visitor) : base(visitor)
        {
        }

        public override Value Call(ILCall call, ILFunctionReference funcRef, NativeValue[] arguments)
        {
            var method = funcRef.MethodDefinition.Name;
            switch (method)
            {
                case "Likely":
                    // Each case passes only the first argument to the backend, so any further
                    // arguments are dropped.
                    return Backend.Intrinsic_likely(Builder, arguments[0]);
                case "Unlikely":
                    return Backend.Intrinsic_unlikely(Builder, arguments[0]);
                case "Assume":
                    return Backend.Intrinsic_assume(Builder, arguments[0]);
                default:
                    // Any name other than `Likely`, `Unlikely` or `Assume` lands here, so a new
                    // method on `Constant` or `Hint` would silently compile as an is-constant
                    // test.
                    return Backend.Intrinsic_is_constant(Builder, arguments[0]);
            }
        }

        public override bool IsHandling(ILFunctionReference funcRef)
        {
            var declaringType = funcRef.DeclaringType;
            // The namespace is checked first, so a type named `Hint` or `Constant` elsewhere is
            // rejected.
            if (declaringType.Namespace != "Unity.Burst.CompilerServices") return false;
            switch (declaringType.Name)
            {
                case "Constant":
                case "Hint":
                    return true;
            }
            return false;
        }

        public bool TryInterpret(ILCall call, ILInterpreter interpreter, out bool success, out TypedInterpreterValue result, ref string reason)
        {
            success = true;
            result = new TypedInterpreterValue();

            var method = call.FunctionReference.MethodDefinition.Name;

            switch (method)
            {
                case "IsConstantExpression":
                    var resultType = interpreter.CompileType(interpreter.TypeSystem.Boolean, TypeUsage.Indirect);
                    result = new TypedInterpreterValue(resultType, new UntypedInterpreterValue() {Bool = true});
                    // The call is still claimed by returning true, but success is false and
                    // `reason` explains why; the true Boolean in `result` accompanies that
                    // failure.
                    success = false;
                    reason = "`IsConstantExpression` is not supported by the IL-interpreter";
                    break;

                default:
                    // Every other name, `Likely` and `Unlikely` included, is left uninterpreted,
                    // with success true and a default result.
                    return false;
            }

            return true;
        }
    }
}
