/*
 * Assembly-resolution failures get their own type, which handlers can catch apart from other
 * compiler errors, while the message text is built the same way as in the base class.
 */
namespace Burst.Compiler.IL
{
    public class CompilerExceptionAssemblyResolution : CompilerException
    {
        /// <summary>
        /// Being private, this constructor leaves Create as the way to build one.
        /// </summary>
        private CompilerExceptionAssemblyResolution(Unity.Burst.DiagnosticId diagnosticId, object[] messageArgs, string text) : base(diagnosticId, messageArgs, text)
        {
        }

        public static CompilerExceptionAssemblyResolution Create(Unity.Burst.DiagnosticId diagnosticId, params object[] messageArgs)
        {
            return new CompilerExceptionAssemblyResolution(diagnosticId, messageArgs, DiagnosticMessage.GetText(diagnosticId, messageArgs));
        }
    }
}
