/*
 * Berry variant whose crush reports itself to the color-chip collect handlers, and whose item
 * collection always succeeds.
 */
using Match3Engine.Core;

namespace Match3Engine
{
	public class BerryReskin : Berry
	{
		protected override void OnCrush()
		{
			EventManager.Instance.Call<IMatch3ColorChipHandler>(delegate(IMatch3ColorChipHandler x)
			{
				x.OnColorChipCollect(this);
			});
		}

		protected override bool TryCollectItem()
		{
			return true;
		}
	}
}
