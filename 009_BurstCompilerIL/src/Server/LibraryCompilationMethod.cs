/*
 * Names one method to compile by its encoded name, a hash of that name supplied by the caller, and
 * a link name. Equality, hashing and ordering use only EncodedNameHash, so entries with equal
 * hashes but different names count as equal.
 */
using System;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Server
{
    public readonly struct LibraryCompilationMethod : IEquatable<LibraryCompilationMethod>, IComparable<LibraryCompilationMethod>
    {
        public readonly string EncodedName;
        
        public readonly Hash128 EncodedNameHash;

        public readonly string LinkName;
        
        /// <summary>
        /// The in modifier passes the hash by read-only reference.
        /// </summary>
        public LibraryCompilationMethod(string encodedName, in Hash128 encodedNameHash, string linkName)
        {
            EncodedName = encodedName;
            EncodedNameHash = encodedNameHash;
            LinkName = linkName;
        }

        public bool Equals(LibraryCompilationMethod other)
        {
            return EncodedNameHash == other.EncodedNameHash;
        }

        public override bool Equals(object obj)
        {
            return obj is LibraryCompilationMethod method && Equals(method);
        }

        public override int GetHashCode()
        {
            return EncodedNameHash.GetHashCode();
        }

        /// <summary>
        /// Array.Sort in LibraryCompilationMethodGroup uses this explicit implementation, which
        /// orders methods by hash.
        /// </summary>
        int IComparable<LibraryCompilationMethod>.CompareTo(LibraryCompilationMethod other)
        {
            return EncodedNameHash.CompareTo(other.EncodedNameHash);
        }
    }
}
