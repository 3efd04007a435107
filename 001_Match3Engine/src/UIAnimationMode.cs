/// <summary>
/// Animation modes, where Default is zero and therefore the default value.
/// </summary>
public enum UIAnimationMode
{
    Default,
    Force,
    Immediate
}
