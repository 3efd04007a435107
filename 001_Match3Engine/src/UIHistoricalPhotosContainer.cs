/*
 * Syncs the pool with the journal's historical photos: only photos not yet listed are added, and
 * each listed photo's image is refreshed before the base update.
 */
using System.Collections.Generic;

public class UIHistoricalPhotosContainer : UIContainerWithPool<UIHistoricalPhoto, HistoricalPhoto>
{
	protected override string GetKey(HistoricalPhoto origin)
	{
		return origin.Id;
	}

	public override void UpdateContainer()
	{
		IEnumerable<HistoricalPhoto> allHistoricalPhotos = MonoSingleton<GameController>.Instance.Journal.GetAllHistoricalPhotos();
		foreach (HistoricalPhoto item in allHistoricalPhotos)
		{
			if (!Contains(item))
			{
				Add(item, false);
			}
			GetByOrigin(item).UpdateImage();
		}
		base.UpdateContainer();
	}
}
