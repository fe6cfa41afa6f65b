/*
 * Pairs a link name with the Cecil method it names; both stay settable after construction, and the
 * debugger shows the method.
 */
using System.Diagnostics;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;

namespace Burst.Compiler.IL
{
    [DebuggerDisplay("Method: {Method}")]
    public class FunctionExport
    {
        public FunctionExport(string linkName, MethodReference method)
        {
            LinkName = linkName;
            Method = method;
        }

        public string LinkName { get; set; }
        public MethodReference Method { get; set; }
    }
}
