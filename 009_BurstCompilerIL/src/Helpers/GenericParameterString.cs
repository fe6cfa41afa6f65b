/*
 * Represents a generic parameter inside a type reference string by its bare name, with no assembly
 * qualifier.
 */
namespace Burst.Compiler.IL.Helpers
{
    public class GenericParameterString : TypeReferenceString
    {
        public GenericParameterString(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToText(ReferenceStringFormatOptions options) => Name;

        public override string? GetAssemblyQualifier(ReferenceStringFormatOptions options) => null;
    }
}
