/*
 * Looks up the Unity.Burst assembly definition through the Cecil resolver the caller passes in.
 */
using Mono.Cecil;

namespace Burst.Compiler.IL.Helpers
{
	internal static class UnityBurstAssembly
	{
		public static AssemblyDefinition Get(IAssemblyResolver resolver)
		{
			return resolver.Resolve(new AssemblyNameReference("Unity.Burst", new System.Version()));
		}
	}
}
