/*
 * Holds the vertices of one strongly connected component.
 */
using System.Collections.Generic;
namespace Burst.Compiler.IL.Hashing.CacheRuntime.Graphing
{
	internal sealed class StronglyConnectedComponent<TVertex>
	{
		/// <summary>
		/// Filled in stack-pop order, so the component's root vertex comes last.
		/// </summary>
		public readonly List<TVertex> Vertices = new List<TVertex>();
	}
}
