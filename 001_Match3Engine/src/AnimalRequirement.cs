/// <summary>
/// Requirement that carries an animal id, fixed at construction.
/// </summary>
public class AnimalRequirement : BaseRequirement
{
	public string AnimalId { get; private set; }

	public AnimalRequirement(string animalId)
	{
		AnimalId = animalId;
	}

	public override bool IsCompleted()
	{
		return false;
	}
}
