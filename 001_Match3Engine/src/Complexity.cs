/// <summary>
/// Names three difficulty levels, numbered 0 to 2 from Normal to Hard.
/// </summary>
public enum Complexity
{
    Normal,
    Middle,
    Hard
}
