/// <summary>
/// Zoom that returns the target value at once, ignoring the current zoom.
/// </summary>
public class ImmediateCameraZoom : ICameraZoom
{
    public float Zoom(float currentZoom, float targetZoom)
    {
        return targetZoom;
    }
}
