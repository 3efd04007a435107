/*
 * The rewarded ads (GameController.Ads): the ad units that the ads settings load, whether an ad
 * may be offered at a location (a unit there within its cap, and a video ready to play), and the
 * showing of one. The video is played by the unit's broadcaster, or else by the rewarded video
 * unit of the ads provider. When it has been watched to its end (OnAdViewed) the unit's reward is
 * paid once and the view is counted in the ads history; a video that fails or is not ready pays
 * nothing.
 */
using System.Collections.Generic;
using Advertising;
using Assets.Scripts.Core;

public partial class AdsController
{
	private readonly List<IAdUnit> _units = new List<IAdUnit>();

	private IAdsProvider _provider;

	private IAdUnit _shownUnit;

	public void Init(IAdsProvider provider)
	{
		_provider = provider;
		if (_provider != null && !_provider.Initialized)
		{
			_provider.Initialize();
		}
	}

	public void LoadUnits(IAdsSettings settings)
	{
		settings.LoadAdUnits(result =>
		{
			if (!result.success || result.units == null)
				return;
			_units.Clear();
			_units.AddRange(result.units);
			UpdateAds();
		});
	}

	public bool ShouldDisplay(AdLocation location)
	{
		return GetUnit(location) != null;
	}

	public bool IsAdAvailable(AdLocation location)
	{
		IAdUnit unit;
		return IsAdAvailable(location, out unit);
	}

	public bool IsAdAvailable(AdLocation location, out IAdUnit unit)
	{
		unit = GetUnit(location);
		return unit != null && unit.IsAvailable() && IsVideoReady(unit);
	}

	public void ShowAd(IAdUnit unit, AdLocation location)
	{
		if (_shownUnit != null || unit == null || !unit.IsAvailable())
			return;

		var broadcaster = unit.GetBroadcaster();
		if (broadcaster != null)
		{
			if (!broadcaster.IsAdAvailable())
				return;
			_shownUnit = unit;
			broadcaster.ShowAdvertising();
			return;
		}

		var video = GetRewardedVideo();
		var placement = location.ToString();
		if (video == null || !video.Cached(placement))
			return;

		_shownUnit = unit;
		var request = new ShowAdvertisingRequest(placement);
		request.OnShowSuccesEvent += r =>
		{
			OnAdClosed(0);
			OnAdViewed(0);
		};
		request.OnShowFailedEvent += (r, code) =>
		{
			_shownUnit = null;
			OnAdClosed(0);
		};
		request.OnVideoClosedEvent += r => _shownUnit = null;
		video.Show(request);
	}

	public void OnAdClosed(int providerType = 0)
	{
		UpdateAds();
	}

	public void OnAdViewed(int providerType = 0)
	{
		var unit = _shownUnit;
		if (unit == null)
			return;
		_shownUnit = null;

		unit.ReceiveReward();
		unit.ProcessView();
		MonoSingleton<StorageController>.Instance.Progress.AdsViews++;
		MonoSingleton<StorageController>.Instance.SaveAll();
	}

	public void UpdateAds()
	{
		for (var i = 0; i < _units.Count; i++)
		{
			var broadcaster = _units[i].GetBroadcaster();
			if (broadcaster != null && !broadcaster.IsAdAvailable())
			{
				broadcaster.CacheAdvertising();
			}
		}
	}

	private IAdUnit GetUnit(AdLocation location)
	{
		for (var i = 0; i < _units.Count; i++)
		{
			if ((_units[i].Location & location) != 0)
			{
				OnUnitFound(_units[i], location);
				return _units[i];
			}
		}
		return null;
	}

	partial void OnUnitFound(IAdUnit unit, AdLocation location);

	private bool IsVideoReady(IAdUnit unit)
	{
		var broadcaster = unit.GetBroadcaster();
		if (broadcaster != null)
			return broadcaster.IsAdAvailable();
		var video = GetRewardedVideo();
		return video != null && video.Cached(unit.Location.ToString());
	}

	private IRewardedVideoUnit GetRewardedVideo()
	{
		return _provider != null && _provider.Initialized ? _provider.GetUnit<IRewardedVideoUnit>() : null;
	}
}
