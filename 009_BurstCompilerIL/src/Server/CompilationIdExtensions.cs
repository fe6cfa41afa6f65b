/*
 * Converts a CompilationId to and from the server message type, which stores the id as the string
 * from ToString and rebuilds it with CompilationId.Parse.
 */
namespace Burst.Compiler.IL.Server
{
    internal static class CompilationIdExtensions
    {
        public static CompilationId ToCompilationId(this CompilationMessage.Types.CompilationId compilationId)
        {
            return CompilationId.Parse(compilationId.RawValue);
        }

        public static CompilationMessage.Types.CompilationId ToServerCompilationId(this CompilationId compilationId)
        {
            return new CompilationMessage.Types.CompilationId() { RawValue = compilationId.ToString() };
        }
    }
}
