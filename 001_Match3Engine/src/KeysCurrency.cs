/*
 * The stars' currency asset (CrossCurrency.Keys), one of the currencies that the game's currency manager
 * (GameController.CurrencyGetter) lists: the stars won in levels are the player's progress's Stars; a
 * quest's price in stars is taken only when there are enough of them. Each change is saved and shown
 * (UIEventType.StarsUpdated); the keys' listeners (IKeysHandler) hear of the stars added and spent.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class KeysCurrency : ScriptableObject, ICurrency, IKeys
{
	private static ProgressData Progress
	{
		get { return MonoSingleton<StorageController>.Instance.Progress; }
	}

	public CrossCurrency GetCurrent()
	{
		return CrossCurrency.Keys;
	}

	public int GetCurrency()
	{
		return Progress.Stars;
	}

	public void AddCurrency(int value)
	{
		AddKeys(value);
	}

	public void TakeCurrency(int value)
	{
		TrySubstractStars(value);
	}

	public bool TrySpentCurrency(int value)
	{
		return TrySubstractStars(value);
	}

	public void SetActiveCurrency(bool status)
	{
	}

	public bool IsAvailable()
	{
		return true;
	}

	public void AddKeys(int addValue, bool ignoreSave = false, bool refreshUI = true)
	{
		Progress.Stars += addValue;
		Changed(ignoreSave);
		EventManager.Instance.Call<IKeysHandler>(x => x.AddKeys(addValue));
	}

	public bool TrySubstractStars(int starsToSubstract)
	{
		if (starsToSubstract > Progress.Stars)
		{
			return false;
		}
		Progress.Stars -= starsToSubstract;
		Changed(false);
		EventManager.Instance.Call<IKeysHandler>(x => x.SubstractKeys(starsToSubstract));
		return true;
	}

	private static void Changed(bool ignoreSave)
	{
		if (!ignoreSave)
		{
			MonoSingleton<StorageController>.Instance.SaveAll();
		}
		if (UIMainController.HasInstance)
		{
			UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
			{
				eventType = UIEventType.StarsUpdated,
				NewValue = Progress.Stars
			});
		}
	}
}
