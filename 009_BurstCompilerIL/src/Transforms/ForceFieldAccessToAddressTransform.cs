using System;
using Burst.Compiler.IL.Diagnostics;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Burst.Compiler.IL.Transforms
{
    public sealed class ForceFieldAccessToAddressTransform : ILTransform<ILInstruction>
    {
        public void Transform(ILInstruction inst) => ForceFieldAccessToAddress(inst);

        /// <summary>
        /// forceAddress is set on recursion so that an enclosing struct is converted to an address
        /// even when its own type lacks explicit layout.
        /// </summary>
        private void ForceFieldAccessToAddress(ILInstruction inst, bool forceAddress = false)
        {
            switch (inst.Code)
            {
                case Code.Ldfld:
                case Code.Ldflda:
                case Code.Stfld:
                {
                    var loadField = inst as ILLoadField;
                    var storeField = inst as ILStoreField;
                    var declaringType = storeField != null ? storeField.DeclaringType : loadField.DeclaringType;
                    var instance = inst.Arguments[0];
                    // An instance that is already a pointer or reference needs no conversion.
                    if (instance.ResultType.IsPointerTypeOrReference())
                        break;

                    // We only want to convert value types to address
                    if (!forceAddress && (declaringType.IsPointerTypeOrReference() ||
                        (declaringType.TypeDefinition.Attributes & TypeAttributes.ExplicitLayout) == 0))
                    {
                        return;
                    }

                    var failingMethodFullName = storeField != null ? storeField.Field.FullName : loadField.Field.FullName;
                    instance.Comment = "Converted for `" + failingMethodFullName + "`";

                    // Change the Load field to one that should return an address
                    if (instance is IToAddress toAddress)
                    {
                        // This is a special case for a nested struct, we need
                        // to force the conversion of a whole struct to its address first
                        // e.g V.x.y
                        // We need to transform to: V.x.ToAddress().y
                        // Note that we only want to do this if V.x is not an address (i.e not a pointer nor a Ldflda/Ldsfda)
                        if (instance is ILLoadField loadFieldInstance)
                        {
                            // The inner load is converted before ToAddress on the outer one, so
                            // that V.x becomes an address before .y is taken from it.
                            ForceFieldAccessToAddress(loadFieldInstance, true);
                        }

                        toAddress.ToAddress();
                    }
                    else if (instance is ILLoadObject objectToLoad)
                    {
                        // A load-object instance is replaced by the address it loads from, so the
                        // field access reads through that address.
                        inst.Arguments.Set(0, objectToLoad.Arguments[0]);
                    }
                    else
                    {
                        // Any other instance kind cannot supply an address, so compilation stops
                        // with the field name in the message.
                        throw new InvalidOperationException($"The struct field {failingMethodFullName}'s struct comes from an unaddressable source: {instance}");
                    }
                }
                    break;
            }
        }
    }
}
