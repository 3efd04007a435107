/// <summary>
/// Abstract contract supplying loading animation texts and a progress value.
/// </summary>
public abstract class BaseLoadingMode
{
    public abstract string GetLoadingStartAnimationText();

    public abstract string GetLoadingEndAnimationText();

    public abstract float GetProgressValue();
}
