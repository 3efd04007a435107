/*
 * The secret chests' roulettes (GameController.Roulette), made at the start from the roulette settings
 * (RouletteSettingsAsset, Resources/RouletteSettings): one Roulette a setting. The roulettes open once the
 * player has reached the settings' match-3 level. A spin is taken from the roulette's free spins, kept in
 * the saves (SavesData.Roulette): one is added by a roulette spin reward (a tournament's prize), by the
 * roulette's in-app product (its key is the roulette's id) once it is paid, or as one of the roulette's
 * gift spins (GiftSpins: so many spins in all the player is given). A spin picks a sector and pays its
 * rewards; each change tells the open windows (RouletteUpdated).
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;

public class RouletteSystem : IIapProductHandler
{
	private readonly RouletteSettingsAsset _settings;
	private readonly List<Roulette> _roulettes = new List<Roulette>();

	public RouletteSystem()
	{
		_settings = ResourceManager.GetResource<RouletteSettingsAsset>(GameConstants.PATH_TO_ROULETTE_SETTINGS);
		if (_settings == null || _settings.list == null)
		{
			return;
		}
		foreach (RouletteSettings rs in _settings.list)
		{
			_roulettes.Add(new Roulette(rs));
		}
		foreach (Roulette roulette in _roulettes)
		{
			IIapProduct product = roulette.GetIAPProduct();
			if (product != null)
			{
				product.SetHandler(this);
			}
		}
	}

	private static SavesData Saves
	{
		get { return MonoSingleton<StorageController>.Instance.SavesData; }
	}

	public IEnumerable<Roulette> Roulettes
	{
		get { return _roulettes; }
	}

	public bool IsRouletteEnabled()
	{
		return _settings != null && _roulettes.Count > 0
			&& MonoSingleton<GameController>.Instance.GetMatch3Level() >= _settings.minMatch3Level;
	}

	public Roulette GetRouletteById(string id)
	{
		return _roulettes.FirstOrDefault(x => x.Id == id);
	}

	public void ShowRouletteWindow(string id)
	{
		Roulette roulette = GetRouletteById(id);
		if (roulette == null)
		{
			return;
		}
		UIRouletteWindow window = UIMainController.Instance.GetWindow<UIRouletteWindow>("Roulette");
		window.OpenWindow();
		window.SetData(roulette);
	}

	public bool IsFreeSpin(Roulette roulette)
	{
		return Saves.Roulette.IsFreeSpin(roulette.Id);
	}

	public int GetFreeSpinsCount(Roulette roulette)
	{
		return Saves.Roulette.GetFreeSpinsCount(roulette.Id);
	}

	public void AddFreeSpin(string id, RewardSourceType sourceType)
	{
		Saves.Roulette.AddFreeSpin(id, sourceType);
		OnChanged();
	}

	public bool IsGiftAvailable(Roulette roulette)
	{
		return roulette.GiftSpins > Saves.Roulette.SpinsUsed(roulette.Id) + Saves.Roulette.GetFreeSpinsCount(roulette.Id);
	}

	/// <summary>
	/// Takes one of the roulette's gift spins as a free spin.
	/// </summary>
	public bool GetGiftSpin(Roulette roulette)
	{
		if (!IsGiftAvailable(roulette))
		{
			return false;
		}
		AddFreeSpin(roulette.Id, RewardSourceType.Default);
		return true;
	}

	/// <summary>
	/// Uses a free spin: the sector picked pays its rewards.
	/// </summary>
	public bool Spin(Roulette roulette, out RouletteSector sector)
	{
		sector = null;
		RewardSourceType sourceType;
		if (!Saves.Roulette.UseSpin(roulette.Id, out sourceType))
		{
			return false;
		}
		sector = roulette.Spin(Saves);
		if (sector != null)
		{
			sector.GetRewardList().ReceiveAllRewards(sourceType);
		}
		OnChanged();
		return sector != null;
	}

	public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
	{
	}

	public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
	{
		AddFreeSpin(iapProduct.Key, RewardSourceType.Purchase);
	}

	private static void OnChanged()
	{
		MonoSingleton<StorageController>.Instance.SaveAll();
		if (UIMainController.Instance != null)
		{
			UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.RouletteUpdated });
		}
	}
}
