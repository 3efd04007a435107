/*
 * Editor-created asset holding two lists of per-currency settings, keyed by currency type. Lookups
 * return the first matching entry, and a missing entry comes back as a default item with null
 * references and a zero start value. Effects are looked up in the main list first and fall back to
 * the additional list, while FindSprite reads only the additional list.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Currency
{
    [CreateAssetMenu(menuName = "Settings/Currency Settings")]
    public class CurrencySettings : ScriptableObject
    {
        [Serializable]
        public struct CurrencySettingsItem
        {
            public SoftCurrencyType type;
            public AssetBundleSprite sprite;
            public int startValue;
            public GameObject effect;
        }

        public CurrencySettings.CurrencySettingsItem Find(SoftCurrencyType type)
        {
            return availableCurrency.Find(x => x.type == type);
        }
        
        public CurrencySettings.CurrencySettingsItem Find(string type)
        {
            // Matches by the enum member's name text, so the string must equal that name exactly,
            // including case.
            return availableCurrency.Find(x => x.type.ToString() == type);
        }

        public bool HasItem(SoftCurrencyType type)
        {
            // A missing type yields the default item, whose sprite is null, so this returns false.
            return availableCurrency.Find(x => x.type == type).sprite!=null;
        }

        public Sprite FindSprite(SoftCurrencyType type)
        {
            return additionalCurrency.Find(x => x.type == type).sprite.GetSource();
        }

        public GameObject FindEffect(SoftCurrencyType type)
        {
            var result = availableCurrency.Find(x => x.type == type);
            if (result.effect == null)
            {
                return additionalCurrency.Find(x => x.type == type).effect;    
            }
            
            return result.effect;
        }
        
        public System.Collections.Generic.List<CurrencySettingsItem> availableCurrency = new System.Collections.Generic.List<CurrencySettingsItem>();

        public System.Collections.Generic.List<CurrencySettingsItem> additionalCurrency = new System.Collections.Generic.List<CurrencySettingsItem>();
    }
}
