using System;
using Burst.Backend;
using Burst.Compiler.IL.Aot;

namespace Burst.Compiler.IL.Server
{
    /// <summary>
    /// Wraps a string for a link name (e.g. _Z10supercoolfn). Ideally this would validate that the string actually represents a link name in the correctly formatted manner... But this would require reversing all the mangling that links do (on different platforms).
    /// </summary>
    public readonly struct LinkName : IEquatable<LinkName>
    {
        /// <summary>
        /// Full link name, with the CPU postfix applied when one was requested. Equality and
        /// hashing use only this field.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// The name as given, before any CPU postfix.
        /// </summary>
        public readonly string BaseName;

        /// <summary>
        /// Null when no CPU tagging was requested, so a null here always means Name equals
        /// BaseName.
        /// </summary>
        public readonly TargetCpu? Cpu;

        public LinkName(string name, bool shouldUseCpu, TargetCpu cpu)
        {
            BaseName = name;

            if (shouldUseCpu)
            {
                Cpu = cpu;
                Name = cpu.PostfixWithTarget(BaseName);
                return;
            }

            Cpu = null;
            Name = BaseName;
        }

        public static LinkName Just(string name) => new LinkName(name, false, default);

        public override string ToString() => Name;

        /// <summary>
        /// Compares only Name, so two values with different BaseName or Cpu but the same final name
        /// are equal.
        /// </summary>
        public static bool operator ==(LinkName a, LinkName b) => a.Name == b.Name;

        public static bool operator !=(LinkName a, LinkName b) => a.Name != b.Name;

        public bool Equals(LinkName other) => Name == other.Name;

        public override bool Equals(object obj) =>
            obj is LinkName item
            && Equals(item);

        public override int GetHashCode()
        {
            // A default LinkName has a null Name; it hashes to 0 and equals any other default
            // instance.
            if (Name == null)
                return 0;
            return Name.GetHashCode();
        }
    }
}
