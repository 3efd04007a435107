/*
 * Serializable entry pairing a string key with localization data.
 */
using System;

[Serializable]
public class SubscriptionTrialTextData
{
    public string key;
    public LocalizationData localizationData;
}
