/*
 * Defines a collectible chip that keeps itself in the field's item cache while alive and is
 * crushed, once, by a match, a nearby match, an explosion, a clear or a hammer. Crushing flags the
 * chip and tells every IMatch3PosyHandler listener about the collection. It then plays the destroy
 * animation and sound, and waits for the Animation component to stop before the cache entry is
 * removed and the base destruction runs. A plain click only gives feedback: a sound, a tap effect
 * from the mechanic set and the tap animation.
 */
namespace Match3Engine
{
    using System.Collections;
    using UnityEngine;

    public class Posy : Chip
    {
        [SerializeField] private string _mechSetName = "Posy";
        [SerializeField] private string _mechSettingsName = "MotherDayMechanicSO";

        protected override void Awake()
        {
            base.Awake();
            if(MonoSingleton<FieldAssistant>.HasInstance)
                MonoSingleton<FieldAssistant>.Instance.CacheItem(this);
        }


        protected override void DestroyChip()
        {
            base.matching = false;
            if(MonoSingleton<FieldAssistant>.HasInstance)
                MonoSingleton<FieldAssistant>.Instance.RemoveCachedItem(this);

            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MoveClipName);
            base.DestroyChip();
        }
        
        public override string MechSetName { get { return _mechSetName; } }
        public MechanicSet MechSet
        {
            get
            {
                // Loads the settings from the events_ui bundle on every access, so each click
                // looks them up again.
                MechanicsSettings settings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _mechSettingsName, true);
                MechanicSet set = settings.GetMechanicSetByName(_mechSetName);
                return set;
            }
        }
        public void TryCrush()
        {
            // The destroing flag makes repeat triggers during the destroy animation return early,
            // so listeners are notified and points counted only once per chip.
            if (destroing)
                return;
            matching = true;
            destroing = true;
            EventManager.Instance.Call<IMatch3PosyHandler>(m => m.OnPosyCollect(this));
            StartCoroutine(DestroyChipNowRoutine());
        }
        IEnumerator DestroyChipNowRoutine()
        {
            Animation anim = GetComponent<Animation>();

            PlayAnimation("Destroy", false);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);

            // Destruction waits until the Animation component stops playing, so the Destroy clip
            // is seen in full before the chip goes.
            WaitWhile wait_anim = new WaitWhile(() => anim.isPlaying);
            yield return wait_anim;

            DestroyChip();
        }
        public override bool OnMatch()
        {
            TryCrush();
            return false;
        }
        public override bool OnMatchNear(int nearId)
        {
            TryCrush();
            return true;
        }
        public override bool OnExplode()
        {
            TryCrush();
            return true;
        }
        public override bool OnClear()
        {
            base.OnClear();
            TryCrush();
            return true;
        }
        public override void OnClick(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor) { visitor.OnClick(this); }
        public override void OnHammerClick(global::Core.InputModule.GameHandlers.HammerHandlerVisitor visitor) { visitor.ApplyHammer(this, () => { TryCrush(); return true; }); }
        public override bool OnDefaultClick(Slot selected)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName);
            MechSet.PlayEffect<EffectBase>("TapEffect", GetElementCenter());
            StopAnimation();
            PlayAnimation(_tapAnimClipName, false);
            return true;
        }
    }
}
