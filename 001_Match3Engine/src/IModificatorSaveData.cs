/// <summary>
/// Stored state of a modificator: its value plus integer start and end times.
/// </summary>
public interface IModificatorSaveData
{
    int ModificatorValue { get; set; }
    int StartTime { get; set; }
    int EndTime { get; set; }
}
