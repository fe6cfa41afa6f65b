/*
 * Identifies an imported method by assembly name, full type name and method name, with the entry
 * points that use it. Equality and hashing use only those three strings, so two imports of one
 * method match in sets or dictionaries whatever their user lists hold.
 */
using System.Collections.Generic;
using Burst.Compiler.IL.Syntax;
using Mono.Cecil;

namespace Burst.Compiler.IL
{
    public class FunctionImport
    {
        /// <summary>
        /// The type must have a module, or reading its assembly name throws.
        /// </summary>
        public FunctionImport(
            MethodReference methodReference,
            List<ILFunctionReference> users = null)
            : this(
                methodReference.DeclaringType.Module.Assembly.Name.Name,
                methodReference.DeclaringType.FullName,
                methodReference.Name, 
                users)
        {
            
        }
        
        public FunctionImport(
            string assemblyName,
            string fullTypePath,
            string methodName,
            List<ILFunctionReference> users = null)
	    {
	        AssemblyName = assemblyName;
	        FullTypePath = fullTypePath;
	        MethodName = methodName;
	        // A null users argument gets a fresh empty list, so UsingEntryPoints is never null.
	        UsingEntryPoints = users ?? new List<ILFunctionReference>();
	    }
	
	    public string AssemblyName { get; }
	    public string FullTypePath { get; }
	    public string MethodName { get; }
	    public List<ILFunctionReference> UsingEntryPoints { get; }
	
	    public override int GetHashCode()
	    {
	        // Hashes the same three fields that Equals compares, keeping both consistent.
	        return (AssemblyName, FullTypePath, MethodName).GetHashCode();
	    }
	    
	    
	    public bool Equals(FunctionImport other)
	    {
	        return string.Equals(AssemblyName, other.AssemblyName) && string.Equals(FullTypePath, other.FullTypePath) && string.Equals(MethodName, other.MethodName);
	    }

	    public override bool Equals(object obj)
	    {
	        if (ReferenceEquals(null, obj))
	        {
	            return false;
	        }

	        // Objects of any other type compare unequal.
	        return obj is FunctionImport other && Equals(other);
	    }
    }
}
