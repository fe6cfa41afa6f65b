using System;
using System.Collections.Generic;
namespace Burst.Compiler.IL.Hashing.CacheRuntime.Graphing
{
	/// <summary>
	/// Implements Tarjan's algorithm for strongly connected components https://en.wikipedia.org/wiki/Tarjan%27s_strongly_connected_components_algorithm
	/// </summary>
	/// <remarks>
	/// This algorithm is complex, it looks for a sub-graph from a graph where every vertex in that sub-graph can reach every other vertex in that sub-graph
	/// these connected sub-graphs are uncommon for most graphs, since they imply length >= 2 cycles.
	///
	/// It's used in this scenario to partition dependencies that are cyclic into a component for that that can be run sequentially internally
	/// the rest of the graph can be be negotiated separately.
	///
	/// In the normal case of an acyclic graph each vertex is trivially a sub-graph, but any sub-graph larger than N=1 is a cyclic path that we care about how to negotiate.
	///
	/// An example of each component:
	///
	/// A strongly connected component:
	/// [A]-->[B]-->[C]  ^
	///  ^            | |
	///  |            v |
	/// [F]<--[E]<--[D]<
	///
	/// A component that is acyclic
	///         [A]-->[B]
	///        /
	/// [C]-->[D]-->[E]
	///        \
	///         [F]-->[G]
	/// 
	/// 
	/// Implementation note:
	/// Recursion is used to implement this algorithm, it could be made iterative by implementing recursion manually using the stack. But then you'd end up in a strange situation
	/// where the stack that would implement the recursion has to visit the same element twice. The first time to vist its outgoing edges and second to finish the work at the stack frame.
	/// Most normal call graphs are ~5-10 deep, where the outer namespace is the call surface, as those expand to generic params, and identity partitions the graph expands. Given that we can expect to
	/// have a few thousand contexts a deep call graph might take the stack down to 100 calls. This is largely fine since the stack is 1MB default, and we don't know the size of the edge frames.
	/// </remarks>
	internal sealed class StronglyConnectedComponentsFinder
	{
		/// <summary>
		/// Partitions the graph into components that are connected
		/// </summary>
		/// <param name="graph">The graph to search</param>
		/// <typeparam name="TVertex">The vertices of the graph</typeparam>
		/// <returns>The strongly connected components of the graph, in the order they were completed</returns>
		public static List<StronglyConnectedComponent<TVertex>> Find<TVertex>(DirectedGraph<TVertex> graph)
			where TVertex : DirectedGraphVertexBase
		{
			// Holds visited vertices whose component is not yet closed; OnStack mirrors membership
			// so the check needs no scan of the stack.
			var stack = new Stack<TVertex>();
			var currentIndex = 0;

			var results = new List<StronglyConnectedComponent<TVertex>>();

			// From Wikipedia, the algorithm for walking the graph is simultaneously walking the graph
			// and also assembling the strongly connected components since the essence of the algorithm
			// is to discover them during the walk
			void FindComponentRecursive(TVertex vertex)
			{
				// Discovery index and lowlink start equal; the lowlink can only drop as back edges
				// are found, e.g. A(0)->B(1)->A gives B a lowlink of 0.
				vertex.DiscoveredIndex = currentIndex;
				vertex.LowLink = currentIndex;
				++currentIndex;
				
				stack.Push(vertex);
				vertex.OnStack = true;

				var outgoingEdges = graph.GetOutgoingEdges(vertex);

				// Consider successors of V
				foreach (var edge in outgoingEdges)
				{
					var w = edge.Target;

					// Successor w has not yet been visited; recurse on it
					if (w.DiscoveredIndex == -1)
					{
						FindComponentRecursive(edge.Target);
						// After the child returns, its lowlink carries up any ancestor it reached,
						// so the whole cycle shares the root's lowest index.
						vertex.LowLink = Math.Min(vertex.LowLink, w.LowLink);
					}

					// Successor w is in stack S and hence in the current strongly connected component
					else if (w.OnStack)
					{
						// Uses the discovery index rather than the lowlink, since a vertex already
						// on the stack belongs to the open component and its index suffices to
						// mark it non-root.
						vertex.LowLink = Math.Min(vertex.LowLink, w.DiscoveredIndex);
					}
				}

				// If v is a root node, pop the stack and generate a strongly connected component
				if (vertex.LowLink == vertex.DiscoveredIndex)
				{
					var component = new StronglyConnectedComponent<TVertex>();
					TVertex v;
					do
					{
						// Pops through this vertex inclusive, which always ends because this
						// vertex was pushed before any of its descendants.
						v = stack.Pop();
						v.OnStack = false;
						
						component.Vertices.Add(v);
					} 
					// When the graph is an strongly connected graph, then this algorithm always ends up hitting a root node, which is always the vertex that began this call chain.
					// So the order of components is the graph postorder, but the order in the component is arbitrary
					while (v != vertex);

					results.Add(component);
				}
			}
			
			// The outer loop restarts from each undiscovered vertex so unreachable parts are
			// covered too; a second Find on the same vertices finds nothing unless DiscoveredIndex
			// is reset to -1 first.
			foreach (var vertex in graph.Vertices)
			{
				if (vertex.DiscoveredIndex == -1)
				{
					// Recursion depth grows with the longest chain of first visits, so a very deep
					// graph can overflow the thread stack.
					FindComponentRecursive(vertex);
				}
			}
			
			return results;
		}
	}
}
