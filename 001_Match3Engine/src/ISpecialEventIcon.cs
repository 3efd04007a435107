/// <summary>
/// Contract for a special event icon: it supplies the anchor, prefab, visibility, click handling,
/// localized text, new flag and event item.
/// </summary>
public interface ISpecialEventIcon
{
    UISpecialEventIconAnchor GetAnchor();

    UISpecialEventIcon GetIconPrefab();

    bool IsIconVisible();

    void OnIconClick();

    string GetIconLocalizedText();

    bool IsIconNew();

    SpecialEventItem GetEventItem();
}
