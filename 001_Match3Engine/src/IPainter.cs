/// <summary>
/// Contract for components that apply a color chosen by integer id.
/// </summary>
public interface IPainter
{
    void SetColor(int colorId);
}
