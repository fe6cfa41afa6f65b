namespace Burst.Compiler.IL.Server.Caching
{
    /// <summary>
    /// An external function of a library cache file with its display name.
    /// </summary>
    public readonly struct LibraryCacheExternalFunction
    {
        /// <summary>
        /// The name of the method in a library cache file.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// The display name of the method.
        /// </summary>
        public readonly string DisplayName;

        /// <summary>
        /// Both values are stored as given, with no null check; since the struct is readonly they
        /// cannot change after construction.
        /// </summary>
        public LibraryCacheExternalFunction(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }
    }
}
