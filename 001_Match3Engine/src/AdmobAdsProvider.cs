/*
 * Scriptable-object ad provider that, on its first Initialize call, sets mediation consent flags,
 * configures Google Mobile Ads request settings, starts the SDK and registers one rewarded-video
 * unit. Units live in _unitlist: Add initializes a unit if needed before storing it, GetUnit scans
 * the list by type, and Unitialize walks it backwards through Remove, which drops and
 * uninitializes each unit. The _initialized flag guards both Initialize and Unitialize, so a
 * repeated call does nothing until the opposite one has run.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.Fyber;
using GoogleMobileAds.Api.Mediation.IronSource;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using Advertising;

[CreateAssetMenu(fileName = "AdmobAdsProvider", menuName = "Ads/AdmobAdsProvider")]
public class AdmobAdsProvider : AdvertisingProvider
{
    [SerializeField] private string _providerName = "AdmobSDK";
    [SerializeField] private string _ABgroupName;

    private bool _initialized;

    private bool debugMode;

    private readonly List<IAdvertisingUnit> _unitlist = new List<IAdvertisingUnit>();

    private List<string> ListTestdeviceIds = new List<string>();

    public override string Name
    {
        get { return _providerName; }
    }

    public override bool Initialized
    {
        get { return _initialized; }
    }

    public override string ABgroup
    {
        get { return _ABgroupName; }
    }


    public override void Add(IAdvertisingUnit unit)
    {
        if (!unit.Initialized)
        {
            unit.Initialize();
        }

        _unitlist.Add(unit);
    }

    /// <summary>
    /// The loop never stops early, so when several units match TUnit the last one added is
    /// returned; with no match the result is default(TUnit), null for reference types.
    /// </summary>
    public override TUnit GetUnit<TUnit>()
    {
        var unit = default(TUnit);
        for (int i = 0; i < _unitlist.Count; ++i)
        {
            if (_unitlist[i] is TUnit)
            {
                unit = (TUnit)_unitlist[i];
            }
        }
        return unit;
    }

    public override void Initialize()
    {
        if (!_initialized)
        {
            // Set before the setup steps, so any later call skips the whole block until Unitialize
            // clears the flag.
            _initialized = !_initialized;

            Fyber.SetGDPRConsent(true);
            Fyber.SetGDPRConsentString("myGdprConsentString");
            IronSource.SetConsent(true);
            UnityAds.SetGDPRConsentMetaData(true);

            ListTestdeviceIds = new List<String>();
            ListTestdeviceIds.Add("TEST_DEVICE_ID_1");
            ListTestdeviceIds.Add("TEST_DEVICE_ID_2");
            ListTestdeviceIds.Add("TEST_DEVICE_ID_3");
            ListTestdeviceIds.Add("TEST_DEVICE_ID_4");
            ListTestdeviceIds.Add("TEST_DEVICE_ID_5");

            // The test device IDs and an unspecified child-directed tag are applied through
            // SetRequestConfiguration before MobileAds.Initialize is called.
            RequestConfiguration requestConfiguration =
                new RequestConfiguration.Builder()
                    .SetTestDeviceIds(ListTestdeviceIds)
                    .SetTagForChildDirectedTreatment(TagForChildDirectedTreatment.Unspecified)
                    .build();

            MobileAds.SetRequestConfiguration(requestConfiguration);

            string deviceId = SystemInfo.deviceUniqueIdentifier;
            // The completion callback is empty, and the rewarded unit is added right after the
            // call returns rather than inside the callback.
            MobileAds.Initialize(initStatus =>
            {
            });
            Add(new AdmobRewardedVideoUnit(ResourceManager.GetGeneralSettings()));
        }
    }

    public override void OnApplicationPause(bool isPaused)
    {

    }

    /// <summary>
    /// The unit leaves the list first and is then uninitialized only if it reports being
    /// initialized.
    /// </summary>
    public override void Remove(IAdvertisingUnit unit)
    {
        _unitlist.Remove(unit);
        if (unit.Initialized)
        {
            unit.Unitialize();
        }
    }

    public override void Unitialize()
    {
        if (_initialized)
        {
            _initialized = !_initialized;
            // Iterates from the end because Remove deletes from _unitlist; a forward loop would
            // skip the element that shifts into each removed index.
            for (int i = _unitlist.Count - 1; 0 <= i; --i)
            {
                Remove(_unitlist[i]);
            }
        }
    }
}
