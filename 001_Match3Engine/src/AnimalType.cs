/// <summary>
/// Names the three kinds of animal, numbered 0 to 2 in declaration order.
/// </summary>
public enum AnimalType
{
    Bird,
    Hedgehog,
    Bat
}
