/// <summary>
/// Card suits, each with a fixed integer value from 0 to 3.
/// </summary>
public enum shapes
{
    Spade = 0,
    Heart = 1,
    Diamond = 2,
    Club = 3,
}
