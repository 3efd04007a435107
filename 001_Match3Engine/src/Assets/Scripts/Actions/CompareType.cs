/*
 * Three-way comparison choice, where Greater is zero and so the default.
 */
namespace Assets.Scripts.Actions
{
	public enum CompareType
	{
		Greater,
		Equal,
		Less
	}
}
