/// <summary>
/// Serializable save-load reply: id, saved state, skill, two long timestamps, three flags.
/// </summary>
[System.Serializable]
public class SaveLoadRespDTO
{
	public string id;
	public SavesData state;
	public int skill;
	public long date;
	public long ts;
	public bool debug;
	public bool qa;
	public bool uls;
}
