/// <summary>
/// Sibling order choice, first or last, where SetAsFirstSibling is the default.
/// </summary>
public enum Sibling
{
    SetAsFirstSibling,
    SetAsLastSibling
}
