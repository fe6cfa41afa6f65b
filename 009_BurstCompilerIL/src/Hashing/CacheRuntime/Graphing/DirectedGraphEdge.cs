using System;
namespace Burst.Compiler.IL.Hashing.CacheRuntime.Graphing
{
	/// <summary>
	/// Represents an edge within a directed graph
	/// </summary>
	/// <typeparam name="TVertex">The vertex type that is emanating or ending at this edge</typeparam>
	internal readonly struct DirectedGraphEdge<TVertex> : IEquatable<DirectedGraphEdge<TVertex>> 
		where TVertex : class
	{
		/// <summary>
		/// The vertex that the edge is emanating from
		/// </summary>
		public readonly TVertex Source;

		/// <summary>
		/// The vertex that the edge is ending at
		/// </summary>
		public readonly TVertex Target;

		public DirectedGraphEdge(TVertex source, TVertex target)
		{
			Source = source;
			Target = target;
		}

		public override bool Equals(object obj)
		{
			if (obj is DirectedGraphEdge<TVertex> v)
			{
				return Equals(v);
			}
			return false;
		}

		public bool Equals(DirectedGraphEdge<TVertex> other)
		{
			// Edges match only when both ends are the same instances, so a duplicate AddEdge is
			// ignored by the per-vertex set.
			return ReferenceEquals(Source, other.Source) && ReferenceEquals(Target, other.Target);
		}

		public override int GetHashCode()
		{
			// Combines the two vertex hashes so that A->B and B->A usually land in different
			// buckets; the multiply may overflow and wraps silently in an unchecked context.
			var hashCode = -1031959520;
			hashCode = (hashCode * -1521134295) + Source.GetHashCode();
			hashCode = (hashCode * -1521134295) + Target.GetHashCode();
			return hashCode;
		}
	}
}
