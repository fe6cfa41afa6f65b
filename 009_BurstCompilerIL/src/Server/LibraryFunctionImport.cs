/*
 * Identifies an imported function by assembly name, full type path and method name. Equality
 * compares all three strings with ==, which is ordinal. Hashing mixes the three string hashes, and
 * ordering compares the fields in a different sequence from the one they are declared in.
 */
using System;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Server
{
    public readonly struct LibraryFunctionImport : IEquatable<LibraryFunctionImport>, IComparable<LibraryFunctionImport>
    {
        public readonly string AssemblyName;

        public readonly string FullTypePath;

        public readonly string MethodName;

        public LibraryFunctionImport(string assemblyName, string fullTypePath, string methodName)
        {
            AssemblyName = assemblyName;
            FullTypePath = fullTypePath;
            MethodName = methodName;
        }

        public bool Equals(LibraryFunctionImport other)
        {
            return AssemblyName == other.AssemblyName && FullTypePath == other.FullTypePath && MethodName == other.MethodName;
        }

        public override bool Equals(object obj)
        {
            return obj is LibraryFunctionImport import && Equals(import);
        }

        public override int GetHashCode()
        {
            // Scaling the hashes by 137 and 397 makes swapping values between fields usually
            // change the result.
            return (AssemblyName.GetHashCode() ^ (FullTypePath.GetHashCode() * 137) ^ (MethodName.GetHashCode() * 397));
        }
        
        /// <summary>
        /// The tuple comparison uses the default string comparer. For example, ("A", "Z", "Foo")
        /// sorts before ("A", "B", "Run") because the method name "Foo" is compared before the type
        /// path.
        /// </summary>
        int IComparable<LibraryFunctionImport>.CompareTo(LibraryFunctionImport other)
        {
            // Sorts by Assembly, then Method Name, then Class Name
            return (AssemblyName, MethodName, FullTypePath).CompareTo((other.AssemblyName, other.MethodName, other.FullTypePath));
        }
    }
}
