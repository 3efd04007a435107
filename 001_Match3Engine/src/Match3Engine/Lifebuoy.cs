/*
 * A colour-bound obstacle with a hit counter, registered with the field's item cache on Awake.
 * Initialize sets the colour, the sprite index and Power, then shows the sprite for that power.
 * Explosions, direct matches and nearby matches of the same colour each spend one hit through
 * OnInteract, while OnClear forces destruction in a single call. When destroyed, it is collected
 * and removed from the cache.
 */
using UnityEngine;

namespace Match3Engine
{
    using IHandlerVisitor = global::Core.InputModule.GameHandlers.IHandlerVisitor;
    
    public class Lifebuoy : Match3Engine.Core.Ability, IPower
    {
        #region Fields 
        [SerializeField] private SpriteCollection sprites;
        [SerializeField] private SpriteRenderer sprite;

        /// <summary>
        /// Colour compared against nearId in OnMatchNear and returned by GetColorId.
        /// </summary>
        private int _colorId;
        /// <summary>
        /// Index into the sprites of each group; it equals the colour except in the remapped case
        /// set in Initialize.
        /// </summary>
        private int _spriteId;

        [SerializeField] private string openedStateName = "Opened";
        [SerializeField] private string closedStateName = "Closed";
        #endregion
        
        #region Properties
        public override string MechSetName 
        { 
            get { return "Lifebuoy"; } 
        }
        #endregion

        #region Ability
        private void Awake()
        {
            var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
            match3Field.CacheItem(this);
        }
        #endregion
        
        public int Power
        {
            get;
            set;
        }

        public void OnPowerChanged(int toValue)
        {
            // Power 1 or less picks the opened group and anything higher picks the closed group;
            // for example, a drop from Power 2 to 1 switches from closed to opened.
            sprite.sprite = sprites
                .GetSpriteGroup(toValue <= 1 ? openedStateName : closedStateName)
                .sprites[_spriteId];
        }

        public void Initialize(int color, int power)
        {
            _colorId = color;
            
            Power = power;
            _spriteId = _colorId;
            // Colour 10 uses sprite index 6; every other colour uses its own id, so each group
            // needs an entry at that index.
            if (_colorId == 10)
            {
                _spriteId = 6;
            }
            OnPowerChanged(power);
        }

        #region Visitor Handlers
        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }
        #endregion
        
        #region Actions
        public override bool OnExplode()
        {
            return this.OnInteract();
        }

        public override void OnFocused()
        {
        
        }

        public override bool OnMatch()
        {
            // A direct match always spends a hit but always reports false.
            this.OnInteract();
            return false;
        }

        public override bool OnMatchNear(int nearId)
        {
            // A nearby match of another colour reports false without spending a hit.
            if (nearId != _colorId)
            {
                return false;
            }
            
            return this.OnInteract();
        }

        public override void OnMove(IHandlerVisitor visitor, Vector3 position, Side side)
        {
        
        }

        public override void OnPressDown(IHandlerVisitor visitor)
        {
        
        }

        public override void OnPressUp(IHandlerVisitor visitor)
        {
        
        }

        public override void OnSwap(IHandlerVisitor visitor, Side swapSide)
        {
        
        }

        public override void OnUnfocused()
        {
        
        }
        #endregion
        
        #region PublicMethods
        public int GetColorId()
        {
            return _colorId;
        }

        public override void DestroyAbility()
        {

            var collectLogic = SessionAssistant.logic;

            // The result of Collect is not used here, so no fallback effect plays.
            collectLogic.Collect(new CollectItemData
            {
                id = (int)CollectItemId.Lifebuoy,
                mechSettingsName = "Lifebuoy",
                item = transform,
                bornPos = transform.position
            });

            var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
            if (match3Field != null)
            {
                match3Field.RemoveCachedItem(this);
            }
            
            base.DestroyAbility();
        }
        
        public override bool OnClear()
        {
            // Power is set to 1 so that the following OnInteract removes the last hit and destroys
            // the ring, whatever its power was before.
            Power = 1;
            this.OnInteract();
            
            return true;
        }

        public override bool OnInteract()
        {
            // A ring with no hits left ignores further hits and reports false.
            if (Power < 1)
            {
                return false;
            }
            
            MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", transform.position);
            AudioAssistant.Instance.Shot(AudioFXData.CrushClipName);
            
            // Power 2 becomes 1 and the opened sprite is shown; Power 1 becomes 0 and the ring is
            // destroyed.
            if ((Power -= 1) > 0)
            {
                this.OnPowerChanged(Power);
            }
            else
            {
                DestroyAbility();
            } 
            
            return true;
        }
        #endregion
    }
}
