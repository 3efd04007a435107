/*
 * A collectable berry chip that registers itself in the match-3 field's item cache on Awake and
 * unregisters when destroyed. Matching, exploding and clearing all route to TryCrush, which starts
 * one destruction sequence. That sequence notifies collect handlers, reports the collection
 * starting from _kulonTr's position, and plays a sound, an effect and an animation. It then
 * destroys the chip.
 */
using Match3Engine;

using System.Collections;

using UnityEngine;

namespace VD2020
{
    public class VDBerryWS : Chip
    {
        [SerializeField] private Transform _kulonTr;

        public Transform KulonTr => _kulonTr;

        protected override void Awake()
        {
            base.Awake();
            // Collect id derived from Id: Id 3 gives 43, but Id 10 is mapped to 46 rather than 50.
            _collectId = 40 + Id;
            if (Id == 10)
            {
                _collectId = 46;
            }
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            field.CacheItem(this);
        }

        protected override void DestroyChip()
        {
            // Clears the matching flag that DestroyChipRoutine set, before the base destruction
            // runs.
            matching = false;
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            // The field may be gone by now, so removal from the cache is skipped in that case.
            if (field != null)
            {
                field.RemoveCachedItem(this);
            }
            base.DestroyChip();
        }

        public bool TryCrush()
        {
            // A second request while destroing is set returns false, so the sequence starts at
            // most once.
            if (destroing)
            {
                return false;
            }

            destroing = true;

            // Detaches from Parent immediately, before the delayed destruction begins.
            if (Parent)
            {
                Parent.Remove(this);
            }

            StartCoroutine(DestroyChipRoutine());

            return true;
        }

        /// <summary>
        /// Loads the event bundle's mechanics settings on every access and returns the set named by
        /// MechSetName, for example BerryWS3 for Id 3.
        /// </summary>
        public MechanicSet MechSet
        {
            get
            {
                MechanicsSettings mechanicsSettings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>(VDConstants.EVENT_BUNDLE_NAME, VDConstants.MECHANICS_SETTINGS_NAME, true);
                MechanicSet mechSet = mechanicsSettings.GetMechanicSetByName(MechSetName);
                return mechSet;
            }
        }

        public override string MechSetName => VDConstants.VD_BERRY_WS + Id;

        private IEnumerator DestroyChipRoutine()
        {
            matching = true;

            EventManager.Instance.Call<IMatch3ColorChipHandler>(x => x.OnColorChipCollect(this));

            CollectItemData data = new CollectItemData
            {
                id = CollectId,
                mechSettingsName = MechSetName,
                item = _tr,
                bornPos = _kulonTr.position,
            };

            MonoSingleton<MiniLogicAssistant>.Instance.OnCollectElement(data);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName, 0f);

            MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", _tr.position);

            // Waits for the Destroy animation's length; if that length is not positive, no
            // animation plays and a fixed 0.5 seconds is used.
            float time = GetAnimationLength("Destroy");
            if (time > 0f)
            {
                PlayAnimation("Destroy", false);
            }
            else
            {
                time = 0.5f;
            }

            yield return new WaitForSeconds(time);

            DestroyChip();
        }

        public override bool OnMatch()
        {
            return TryCrush();
        }

        public override bool OnExplode()
        {
            return TryCrush();
        }

        public override bool OnClear()
        {
            base.OnClear();
            return TryCrush();
        }

        /// <summary>
        /// Returns true without starting a crush, so a neighbouring match never destroys this chip.
        /// </summary>
        public override bool OnMatchNear(int nearId)
        {
            return true;
        }
    }
}
