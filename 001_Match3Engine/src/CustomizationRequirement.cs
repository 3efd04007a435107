/// <summary>
/// Requirement naming an object id and a skin id, both fixed when it is constructed.
/// </summary>
public class CustomizationRequirement : BaseRequirement
{
	public string ObjectId { get; private set; }

	public string SkinId { get; private set; }

	public CustomizationRequirement(string objectId, string skinId)
	{
		ObjectId = objectId;
		SkinId = skinId;
	}

	public override bool IsCompleted()
	{
		return false;
	}
}
