/// <summary>
/// Plain data object carrying a single requests flag, with a parameterless constructor.
/// </summary>
public class GiftsRequestDTO
{
    public bool requests;

    public GiftsRequestDTO()
    {
    }
}
