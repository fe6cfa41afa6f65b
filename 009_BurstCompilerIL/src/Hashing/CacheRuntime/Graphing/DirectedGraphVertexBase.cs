namespace Burst.Compiler.IL.Hashing.CacheRuntime.Graphing
{
    /// <summary>
    /// The subset of properties that graph algorithms require from a vertex
    /// </summary>
    public class DirectedGraphVertexBase
    {
        /// <summary>
        /// The currently observed lowlink index
        /// </summary>
        public int LowLink;

        /// <summary>
        /// True while the vertex is on the stack of the <see cref="StronglyConnectedComponentsFinder"/>
        /// </summary>
        public bool OnStack;

        /// <summary>
        /// The index of the node when discovered
        /// </summary>
        public int DiscoveredIndex = -1;
    }
}
