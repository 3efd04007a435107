/*
 * Contract for objects that recalculate their layout when asked.
 */
namespace ControlledLayout
{
	public interface IWithLayout
	{
		void CalculateLayout();
	}
}
