/// <summary>
/// Computes the next zoom value from the current and target zoom.
/// </summary>
public interface ICameraZoom
{
    float Zoom(float currentZoom, float targetZoom);
}
