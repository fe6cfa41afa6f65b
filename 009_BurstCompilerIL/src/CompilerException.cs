/*
 * Compiler errors that keep a diagnostic id and the arguments formatted into their message text;
 * Create builds that text through DiagnosticMessage, and At can then attach a source location.
 */
namespace Burst.Compiler.IL
{
    public class CompilerException : System.Exception
    {
        protected CompilerException(Unity.Burst.DiagnosticId diagnosticId, object[] messageArgs, string text) : base(text)
        {
            DiagnosticId = diagnosticId;
            MessageArgs = messageArgs;
        }

        public static CompilerException Create(Unity.Burst.DiagnosticId diagnosticId, params object[] messageArgs)
        {
            return new CompilerException(diagnosticId, messageArgs, DiagnosticMessage.GetText(diagnosticId, messageArgs));
        }

        /// <summary>
        /// Sets the location on this same instance and returns it, so it chains onto Create inside
        /// a throw expression; a later call replaces the earlier location.
        /// </summary>
        public CompilerException At(SourceLocation? loc)
        {
            Location = loc;
            return this;
        }

        public SourceLocation? Location { get; private set; }
        public Unity.Burst.DiagnosticId DiagnosticId { get; }
        public object[] MessageArgs { get; }
    }

    public class CompilerCancelException : System.Exception
    {
    }
}
