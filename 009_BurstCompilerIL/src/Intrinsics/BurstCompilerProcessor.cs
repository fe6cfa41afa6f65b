/*
 * Replaces calls to the getter `get_IsEnabled` on `Unity.Burst.BurstCompiler` with the constant
 * true, both in compiled code and in the IL interpreter. `IsHandling` selects the call by
 * namespace, type name and method name. `TryInterpret` runs that same check itself before building
 * a result.
 */
using Burst.Backend;
using Burst.Compiler.IL.Interpreter;
using Burst.Compiler.IL.Syntax;

namespace Burst.Compiler.IL.Intrinsics
{
    public class BurstCompilerProcessor : ProcessorCallBase, IProcessorInterpret
    {
        public BurstCompilerProcessor(ILCompiler visitor) : base(visitor)
        {
        }

        public override Value Call(ILCall call, ILFunctionReference binding, NativeValue[] arguments)
        {
            // No argument is read, so every handled call compiles to the same one-bit constant
            // true.
            return Backend.ConstBool1(true);
        }

        public override bool IsHandling(ILFunctionReference method)
        {
            var declaringType = method.DeclaringType;
            return declaringType.Namespace == "Unity.Burst"
                   && declaringType.Name == "BurstCompiler"
                   && method.MethodDefinition.Name == "get_IsEnabled";
        }

        public bool TryInterpret(ILCall call, ILInterpreter interpreter, out bool success, out TypedInterpreterValue result, ref string reason)
        {
            result = new TypedInterpreterValue();
            success = true;
            // Success is already true here even for calls that aren't handled, so the false return
            // is the only sign that this processor declined the call.
            if (!IsHandling(call.FunctionReference))
            {
                return false;
            }
            // The interpreter result matches the compiled path: an indirect-usage Boolean holding
            // true.
            result = new TypedInterpreterValue(interpreter.CompileType(TypeSystem.Boolean, TypeUsage.Indirect), new UntypedInterpreterValue() { Bool = true });
            return true;
        }
    }
}
