/*
 * Builds the two parts of an error for a type that is not blittable: a description of the
 * offending type and a suggested remedy. For a struct, it walks down nested struct fields to the
 * first one that is not a struct and records a dotted path to it. The remedy defaults to the list
 * of blittable types, becomes a MarshalAs hint for bool in parameter or return positions, and
 * gains a pointer alternative for ref struct parameters.
 */
using System.Text;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;

namespace Burst.Compiler.IL.Types
{
    internal static class NativeTypeUtility
    {
        public static void GetNonBlittableErrorMessage(this NativeType type, bool isParameterOrReturnType, bool isParameterType, out string typeDetails, out string fixitMessage)
        {
            var ilType = type.Type;
            typeDetails = $"Type `{ILPrinter.Pretty(type.Type)}`";

            // When the type has an element native type, the element is what gets inspected for
            // struct fields.
            var nativeType = type.ElementNativeType ?? type;
            if (nativeType is NativeStructType nativeStructType)
            {
                // This is a struct type so we need to resolve non-blittable fields in order to report a better error message
                var pathBuilder = new StringBuilder();
                pathBuilder.Append(nativeStructType.Type.TypeReference.Name ?? "");
                
                string nonBlittableFieldTypeName = null;
                
                // Each pass descends one struct level; for struct A holding struct field b that
                // holds bool c, the path becomes "A.b.c".
                while (nativeStructType != null)
                {
                    var field = nativeStructType.FindNonBlittableField(isParameterOrReturnType);
                    pathBuilder.Append($".{field.Name}");
                    if (field.FieldType is NativeStructType childNativeStructType)
                    {
                        nativeStructType = childNativeStructType;
                    }
                    else
                    {
                        // The leaf field's type replaces ilType, so the bool check below looks at
                        // the offending field rather than the enclosing struct.
                        ilType = field.FieldType.Type;
                        nonBlittableFieldTypeName = ILPrinter.Pretty(field.FieldType.Type);
                        break;
                    }
                }

                var nonBlittableFieldName = pathBuilder.ToString();
                typeDetails = $"Field `{nonBlittableFieldName}` of type `{nonBlittableFieldTypeName}`";
            }

            fixitMessage = "replace the non-blittable type with a blittable type. Blittable types include: void, byte, sbyte, short, ushort, int, uint, long, ulong, float, double, UIntPtr, IntPtr, pointers, and blittable structs (i.e. structs containing only blittable types).";
            if (isParameterOrReturnType)
            {
                if (ilType.MetadataType == MetadataType.Boolean)
                {
                    fixitMessage = "add the following attribute to this `bool` field: `[MarshalAs(UnmanagedType.U1)]`.";
                }
            }

            // The ref check is made on the outer type, while the struct check is made on its
            // element.
            if (isParameterType && type.Type.TypeReference is ByReferenceType && nativeType is NativeStructType)
            {
                fixitMessage = fixitMessage + $" Alternatively, use a pointer - `{ILPrinter.Pretty(nativeType.Type.TypeReference)}*` - instead of ref - `ref {ILPrinter.Pretty(nativeType.Type.TypeReference)}` - for this struct parameter.";
            }
        }
    }
}
