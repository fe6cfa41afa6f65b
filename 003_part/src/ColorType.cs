/// <summary>
/// Lists the four colors shared by fish, bubbles and bullets.
/// </summary>
public enum ColorType
{
    Red,
    Blue,
    Green,
    Yellow
}
