/// <summary>
/// Names two kinds of building icon: a state icon or one waiting for a button.
/// </summary>
public enum BuildingIconType
{
    BuildingState,
    WaitingForButton
}
