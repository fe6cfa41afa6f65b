/*
 * Copies, at construction, facts about one IL function reference into read-only properties:
 * whether its type has a module, its symbol name, a display string, the Cecil method, and the
 * entry points that use it.
 */
using System.Collections.Generic;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;

namespace Burst.Compiler.IL
{
    public class ExternalFunction
    {
        public ExternalFunction(ILFunctionReference ilFuncRef, List<ILFunctionReference> entrypoints)
        {
            HasModule = ilFuncRef.DeclaringType.Module != null;
            // DllImport functions are named by their imported symbol; all others by their link
            // name.
            Name = ilFuncRef.IsDllImport ? ilFuncRef.DllImportName : ilFuncRef.LinkName;
            DisplayName = ilFuncRef.ToString();
            MethodReference = ilFuncRef.MethodReference;
            // The caller's list is stored by reference, so later changes to it show here.
            UsingEntryPoints = entrypoints;
        }

        public bool HasModule { get; }

        public string Name { get; }

        public string DisplayName { get; }

        public MethodReference MethodReference { get; }

        /// <summary>
        /// The set of entry points that depend on this function
        /// </summary>
        public List<ILFunctionReference> UsingEntryPoints { get; }
    }
}
