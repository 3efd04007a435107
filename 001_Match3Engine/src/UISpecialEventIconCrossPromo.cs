/// <summary>
/// Event icon that, after base setup, moves itself first among its siblings.
/// </summary>
public class UISpecialEventIconCrossPromo : UISpecialEventIcon
{
    public override void Init(IconPart iconPart)
    {
        base.Init(iconPart);

        transform.SetAsFirstSibling();
    }
}
