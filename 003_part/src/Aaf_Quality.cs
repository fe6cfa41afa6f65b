/// <summary>
/// Declares a Sequence subtype that adds no fields or behaviour of its own.
/// </summary>
public class Aaf_Quality : Sequence
{
}
