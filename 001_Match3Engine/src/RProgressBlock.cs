/// <summary>
/// Progress block that MainSavesData keeps under its Progress member.
/// </summary>
public class RProgressBlock
{
}
