/*
 * Pairs an options string with a set of methods and sorts those methods by hash. It then derives
 * GroupHash from the options and each link name in that sorted order. Groups are compared by
 * GroupHash alone, and DumpTo writes a plain-text listing of the group.
 */
using System;
using System.Text;
using Burst.Compiler.IL.Helpers;

namespace Burst.Compiler.IL.Server
{
    public sealed class LibraryCompilationMethodGroup : IComparable<LibraryCompilationMethodGroup>
    {
        public readonly string Options;

        public readonly LibraryCompilationMethod[] Methods;

        public readonly Hash128 GroupHash;

        public LibraryCompilationMethodGroup(string options, LibraryCompilationMethod[] methods)
        {
            // Sorts the caller's array in place, so the caller sees it reordered. Sorting before
            // hashing means the same methods passed in any order give the same GroupHash.
            Array.Sort(methods);

            Options = options;
            Methods = methods;

            var builder = ObjectPool<Hash128Builder, Hash128BuilderSettings>.Get();
            try
            {
                // Options and link names both feed the hash, so groups with the same methods but
                // different options get different GroupHash values.
                builder.Write(Options);
                foreach (var method in Methods)
                {
                    builder.Write(method.LinkName);
                }

                GroupHash = builder.Build();
            }
            finally
            {
                // The finally block returns the pooled builder even when a Write call throws.
                ObjectPool<Hash128Builder, Hash128BuilderSettings>.Return(builder);
            }
        }

        public int CompareTo(LibraryCompilationMethodGroup other)
        {
            return GroupHash.CompareTo(other.GroupHash);
        }

        /// <summary>
        /// For example, options "-O2" with one method gives "- MethodGroup", "  - Options -O2",
        /// then one "  - link: encoded" line.
        /// </summary>
        internal void DumpTo(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine($"- MethodGroup");
            stringBuilder.AppendLine($"  - Options {Options}");
            foreach (var method in Methods)
            {
                stringBuilder.AppendLine($"  - {method.LinkName}: {method.EncodedName}");
            }
        }
    }
}
