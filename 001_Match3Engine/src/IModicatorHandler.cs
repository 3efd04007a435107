/// <summary>
/// Holds the current Modificator and activates one from its data and a source id.
/// </summary>
public interface IModicatorHandler
{
    Modificator CurrentModificator { get; }

    void ActivateModificator(ModificatorDTO data, string sourceId);
}
