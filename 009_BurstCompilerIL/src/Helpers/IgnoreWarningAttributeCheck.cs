using Burst.Backend;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;
using Unity.Burst;
using Unity.Burst.CompilerServices;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Checks for the presence of <see cref="IgnoreWarningAttribute"/> and allows us to check if it is true for a given <see cref="DiagnosticId"/>
    /// </summary>
    public static class IgnoreWarningAttributeCheck
    {
        public static bool ShouldSkipWarning(ILFunction? CurrentFunction, DiagnosticId diagnosticId)
        {
            // A null current function never suppresses a warning.
            return CurrentFunction != null && ShouldSkipWarningForMethod(CurrentFunction.Reference.MethodDefinition, diagnosticId);
        }

        public static bool ShouldSkipWarningForMethod(MethodDefinition? method, DiagnosticId diagnosticId)
        {
            // The attribute is matched by full type name rather than by type, so the check works
            // on the metadata of any assembly referencing it.
            const string ignoreWarningAttributeName = "Unity.Burst.CompilerServices.IgnoreWarningAttribute";

            if(method != null)
            {
                foreach(var attribute in method.CustomAttributes)
                {
                    if(attribute.AttributeType.FullName != ignoreWarningAttributeName)
                        continue;

                    // Only the first constructor argument is read; it is assumed to hold the
                    // diagnostic id.
                    var value = attribute.ConstructorArguments[0].Value;

                    // We assume that this is an int since IgnoreWarningAttribute passes it as an int
                    if(value.GetType() != typeof(int))
                        continue;

                    var diagnosticIdFromAttribute = (DiagnosticId)(int)value;

                    if(diagnosticId != diagnosticIdFromAttribute)
                        continue;

                    // We only support disabling warnings
                    if(!diagnosticIdFromAttribute.ToString().StartsWithFast(DiagnosticsWarnPrefix))
                        continue;

                    return true;
                }
            }

            // No method, no matching attribute, or only non-warning ids all give false.
            return false;
        }

        private const string DiagnosticsWarnPrefix = "WRN";
    }
}
