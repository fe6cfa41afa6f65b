namespace Burst.Compiler.IL.Helpers
{
	/// <summary>
	/// Options for formatting type references as strings. A flag set plus an optional assembly name
	/// that stands in for the real one.
	/// </summary>
	public struct ReferenceStringFormatOptions
	{
		/// <summary>
		/// Creates the default options (no special
		/// replacements or additional members)
		/// </summary>
		public static ReferenceStringFormatOptions None
		{
			get
			{
				return new ReferenceStringFormatOptions(ReferenceStringFormattingOptions.None);
			}
		}

		/// <summary>
		/// Whether to include "mscorlib" or other assembly names
		/// in the returned string.
		/// 
		/// Replacement: If not null, specifies an assembly that
		/// will be in the returned string rather than the assembly
		/// the reference comes from
		/// </summary>
		public ReferenceStringFormatOptions(ReferenceStringFormattingOptions options, string replaceAssemblyName = null)
		{
			Options = options;
			ReplacementAssemblyName = replaceAssemblyName;
		}

		public ReferenceStringFormattingOptions Options { get; private set; }
		public string ReplacementAssemblyName { get; private set; }

		/// <summary>
		/// Values are powers of two so they can be combined with bitwise OR.
		/// </summary>
		[System.Flags]
		public enum ReferenceStringFormattingOptions
		{
			None = 0,
			IncludeAssemblyNames = 1,
			IncludeAssemblyMetadata = 2,
			IncludePrimitiveTypeAssemblyNames = 4
		};
	}
}
