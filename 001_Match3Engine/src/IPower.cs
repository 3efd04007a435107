/// <summary>
/// Exposes a readable and writable integer Power value to implementers.
/// </summary>
public interface IPower 
{
    int Power { get; set; }
}
