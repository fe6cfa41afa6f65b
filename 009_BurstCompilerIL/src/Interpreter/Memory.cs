/*
 * Defines the interpreter's addressing model. Pointer wraps a numeric address with offset
 * arithmetic and ordering, and Slice pairs a Pointer with a length. MemoryRangeException reports
 * an address that an access could not reach.
 */
using System;
using System.Dynamic;

#nullable enable

namespace Burst.Compiler.IL.Interpreter
{
    public struct Pointer
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot build a Pointer from a
        /// number and can only derive one by offsetting an existing Pointer.
        /// </summary>
        internal long _address;

        internal Pointer(long addr)
        {
            this._address = addr;
        }

        public static Pointer operator+(Pointer p, long other) => new Pointer(p._address + other);
        public static Pointer operator-(Pointer p, long other) => new Pointer(p._address - other);
        public static Pointer operator+(Pointer p, uint other) => new Pointer(p._address + other);
        public static Pointer operator-(Pointer p, uint other) => new Pointer(p._address - other);
        /// <summary>
        /// Subtracting two pointers gives a plain signed distance, not a Pointer.
        /// </summary>
        public static long operator-(Pointer a, Pointer b) => a._address - b._address;

        public static bool operator<(Pointer a, Pointer b) => a._address < b._address;
        public static bool operator>(Pointer a, Pointer b) => a._address > b._address;
        public static bool operator<=(Pointer a, Pointer b) => a._address <= b._address;
        public static bool operator>=(Pointer a, Pointer b) => a._address >= b._address;

        /// <summary>
        /// When the addresses are equal, Min and Max both return b.
        /// </summary>
        public static Pointer Min(Pointer a, Pointer b) => (a < b) ? a : b;
        public static Pointer Max(Pointer a, Pointer b) => (a > b) ? a : b;

        public override string ToString()
        {
            // Prints 16 zero-padded hex digits, so address 255 gives r0x00000000000000ff.
            return string.Format("r0x{0:x16}", this._address);
        }
    }

    public struct Slice
    {
        public readonly Pointer Origin;
        public readonly uint Length;

        public Slice(Pointer orig, uint len)
        {
            this.Origin = orig;
            this.Length = len;
        }

        /// <summary>
        /// Gives the address just past the slice: Origin 0x10 with Length 4 ends at 0x14, and
        /// ToString shows that slice as r0x0000000000000010[..4].
        /// </summary>
        public Pointer End()
        {
            return this.Origin + this.Length;
        }

        public override string ToString()
        {
            return string.Format("{0}[..{1}]", this.Origin, this.Length);
        }
    }

    public class MemoryRangeException : Exception
    {
        public Pointer Address {private set; get;}

        public MemoryRangeException(Pointer address)
        {
            this.Address = address;
        }

        public override string Message {
            get {
                return $"Tried to access memory out of range: {this.Address}";
            }
        }
    }
}
