using System.Collections.Generic;
using System.Text;
namespace Burst.Compiler.IL.Hashing.CacheRuntime.Graphing
{
	/// <summary>
	/// Vertices are keyed by their own equality and hash, and each must be added before any edge
	/// that uses it as source.
	/// </summary>
	internal sealed class DirectedGraph<TVertex>

	where TVertex : class
	{
		/// <summary>
		/// Creates an isolated <typeparamref name="TVertex"/>
		/// </summary>
		public void AddVertex(TVertex vertex)
		{
			_vertices.Add(vertex);
			// Dictionary.Add throws on a vertex added twice, but only after the list already holds
			// it, so a failed duplicate leaves the list and map out of step.
			_vertexEdges.Add(vertex, new HashSet<DirectedGraphEdge<TVertex>>());
		}

		/// <summary>
		/// Adds an edge between to vertices that already exists in a graph
		/// </summary>
		public void AddEdge(DirectedGraphEdge<TVertex> edge) => _vertexEdges[edge.Source].Add(edge);

		/// <summary>
		/// Gets outgoing edges of a vertex
		/// </summary>
		/// <remarks>
		/// A vertex will be contained within an edge as <see cref="DirectedGraphEdge{TVertex}.Source"/>
		/// Incoming edges can be recalled but require considering each node in the graph for each lookup.
		/// This codes does not need incoming edges and there's a performance impact to tracking incoming edges for every call to <see cref="AddEdge"/>
		/// </remarks>
		/// <param name="vertex">The vertices in question</param>
		/// <returns>The outgoing edge</returns>
		public HashSet<DirectedGraphEdge<TVertex>> GetOutgoingEdges(TVertex vertex) => _vertexEdges[vertex];

		/// <summary>
		/// Removes all edges and vertices in the graph.
		/// </summary>
		public void Clear()
		{
			_vertices.Clear();
			_vertexEdges.Clear();
		}

		/// <summary>
		/// The vertices in the graph
		/// </summary>
		public List<TVertex> Vertices => _vertices;

		private readonly List<TVertex> _vertices = new List<TVertex>();

		/// <summary>
		/// Edges emanating from a vertex
		/// </summary>
		/// <remarks>
		/// This is an optimization for determining the edges that emanate from a vertex since there could be
		/// multiple vertices that all point to the same vertices. Scanning all of the edges just to discover the outgoing edges would require N*E work
		/// this offsets the work to do a single N step to catalog which vertices have outgoing edges and the few edges that interact.
		/// </remarks>
		private readonly Dictionary<TVertex, HashSet<DirectedGraphEdge<TVertex>>> _vertexEdges = new Dictionary<TVertex, HashSet<DirectedGraphEdge<TVertex>>>();

		/// <summary>
		/// Edges are listed in vertex insertion order, and each vertex is quoted through its
		/// ToString, so a quote inside that text would break the diagram syntax.
		/// </summary>
		public string ToGraphViz()
		{
			var sb = new StringBuilder();
			sb.AppendLine("digraph {");
			sb.AppendLine("  node[shape=box]");

			foreach (var vertex in _vertices)
			{
				// Only outgoing edges are stored, so walking every source vertex emits each edge
				// exactly once.
				foreach (var edge in _vertexEdges[vertex])
				{
					sb.AppendLine($"  \"{edge.Source}\" -> \"{edge.Target}\"");
				}
			}

			sb.AppendLine("}");

			return sb.ToString();
		}
	}
}
