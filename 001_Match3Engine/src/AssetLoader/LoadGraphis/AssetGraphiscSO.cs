/*
 * Routes sprite lookups to one of three serialized loader assets. GetSpritesByPromoType<T> uses T
 * only as a selector: it compares T with the three concrete loader classes and forwards the match
 * type, promo type and key to the loader read through the matching getter. The fields are typed as
 * ScriptableObject, so each getter casts its asset to IGrpahiscLoader, and an empty or
 * non-implementing field yields null.
 */
using Match3Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoader.LoadGraphis
{
    [CreateAssetMenu(fileName = "AssetGraphiscSO", menuName = "AssetGraphiscSO/Main")]
    public class AssetGraphiscSO : ScriptableObject
    {
        [Validate(typeof(IGrpahiscLoader)), SerializeField] private ScriptableObject DefalultGraphiscSO;
        [Validate(typeof(IGrpahiscLoader)), SerializeField] private ScriptableObject EventGraphisSO;
        [Validate(typeof(IGrpahiscLoader)), SerializeField] private ScriptableObject CustomGraphisSO;
        private IGrpahiscLoader _DefaultSO;
        private IGrpahiscLoader _EventSO;
        private IGrpahiscLoader _CustomSO;
        /// <summary>
        /// Example: GetSpritesByPromoType&lt;EventGraphisSO&gt;(t, "p") calls EventSOGetter with
        /// key "". Any T other than the three loader classes reaches the exception.
        /// </summary>
        public List<AssetBundleSprite> GetSpritesByPromoType<T>(Match3Type type, string promoType, string key = "")
        {
            if (typeof(T) == typeof(DefalultGraphiscSO))
            {
                return DefaultSOGetter.GetSpritesByPromoType(type, promoType, key);
            }

            if (typeof(T) == typeof(EventGraphisSO))
            {
                return EventSOGetter.GetSpritesByPromoType(type, promoType, key);
            }

            if (typeof(T) == typeof(CustomGraphisSO))
            {
                return CustomSOGetter.GetSpritesByPromoType(type, promoType, key);
            }

            throw new NotImplementedException("The Type of expect -  isn't implemented");
        }
        public IGrpahiscLoader DefaultSOGetter
        {
            get
            {
                // Casts again on every read, so a changed field is picked up at once; the other
                // two getters keep their first non-null cast.
                _DefaultSO = this.DefalultGraphiscSO as IGrpahiscLoader;
                return _DefaultSO;
            }
        }

        public IGrpahiscLoader EventSOGetter
        {
            get
            {
                if (_EventSO == null)
                {
                    _EventSO = this.EventGraphisSO as IGrpahiscLoader;
                }

                return _EventSO;
            }
        }

        public IGrpahiscLoader CustomSOGetter
        {
            get
            {
                if (_CustomSO == null)
                {
                    _CustomSO = this.CustomGraphisSO as IGrpahiscLoader;
                }

                return _CustomSO;
            }
        }
        
    }
}
