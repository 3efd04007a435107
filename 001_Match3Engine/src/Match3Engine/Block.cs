/*
 * A block that takes several hits. Power counts the hits left and picks the sprite. Every match,
 * nearby match or explosion goes through OnInteract, which plays the crush effect and sound, takes
 * one from Power, and either swaps the sprite or destroys the block. Initialize must run before
 * any hit so that Power and the shown sprite agree. Focusing hides the art of the chip in the same
 * slot, and unfocusing shows it again with its idle animation.
 */
namespace Match3Engine
{
    using IHandlerVisitor = global::Core.InputModule.GameHandlers.IHandlerVisitor;
    
    public class Block : Core.Ability, IPower
    {
        #region Fields
        /// <summary>
        /// Indexed by Power - 1, so sprites[0] is shown on the last remaining hit; there must be at
        /// least as many entries as the highest starting level.
        /// </summary>
        public UnityEngine.Sprite[] sprites;

        #endregion

        #region Properties
        public int Power
        {
            get;
            set;
        }

        public override string MechSetName
        {
            get { return "Block"; }
        }
        #endregion
        public void OnPowerChanged(int toValue)
        {
            // For example, Power 3 shows sprites[2]; toValue must lie between 1 and
            // sprites.Length.
            this.artRoot.SetFirstRenderer(sprites[toValue - 1]);
        }

        public void Initialize(int level)
        {
            Power = level;
            this.OnPowerChanged(Power);
        }

        /// <summary>
        /// Stops the animation of the chip sharing this slot and hides each of its renderers, so
        /// only the block art stays visible while focused.
        /// </summary>
        public override void OnFocused()
        {
            Slot slot = this.GetSlot();

            if (slot)
            {
                Chip chip = slot.GetChild<Chip>(false);

                if (chip && chip.artRootComponent)
                {
                    chip.StopAnimation();
                    UnityEngine.Renderer[] rst = chip.artRootComponent.GetRenders();

                    foreach (UnityEngine.Renderer rr in rst)
                    {
                        rr.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Reverses OnFocused: restarts the chip's Idle animation and turns its renderers back on.
        /// </summary>
        public override void OnUnfocused()
        {
            Slot slot = this.GetSlot();

            if (slot)
            {
                Chip chip = slot.GetChild<Chip>(false);

                if (chip && chip.artRootComponent)
                {
                    chip.PlayAnimation("Idle", false);
                    UnityEngine.Renderer[] rst = chip.artRootComponent.GetRenders();

                    foreach (UnityEngine.Renderer rr in rst)
                    {
                        rr.gameObject.SetActive(true);
                    }
                }
            }
        }
        
        #region Actions
        /// <summary>
        /// A direct match still spends a hit but reports false, while an explosion or a nearby
        /// match reports true.
        /// </summary>
        public override bool OnMatch()
        {
            this.OnInteract();
            return false;
        }
        
        public override bool OnExplode()
        {
            this.OnInteract();
            return true;
        }

        public override bool OnMatchNear(int nearId)
        {
            AudioAssistant.Instance.Shot(AudioFXData.MatchClipName);
            this.OnInteract();
            return true;
        }
        #endregion
        
        #region Handlers
        public override void OnPressDown(IHandlerVisitor visitor)
        {
            
        }

        public override void OnPressUp(IHandlerVisitor visitor)
        {
            
        }
        
        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        public override void OnSwap(IHandlerVisitor visitor, Side swapSide)
        {
            
        }
        
        public override void OnMove(IHandlerVisitor visitor, UnityEngine.Vector3 position, Side side)
        {
            
        }
        #endregion
        
        public override void DestroyAbility()
        {
            PlayAnimation("Destroy");
            base.DestroyAbility();
        }

        public override bool OnDefaultClick(Slot selected)
        {
            MechSet.PlayEffect<EffectBase>("TapEffect", transform.position);
            AudioAssistant.Instance.Shot(AudioFXData.ClickClipName);
            
            // Rotation and scale are reset so the Locked animation starts from the neutral pose,
            // not from a half-finished earlier animation.
            transform.localRotation = UnityEngine.Quaternion.identity;
            transform.localScale = UnityEngine.Vector3Int.one;
            PlayAnimation("Locked");
            
            return false;
        }

        public override bool OnInteract()
        {
            // A block with no hits left ignores further hits and reports false, so it cannot be
            // destroyed a second time.
            if (Power < 1)
            {
                return false;
            }
            
            MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", transform.position);
            AudioAssistant.Instance.Shot(AudioFXData.CrushClipName);
            
            // Power 2 becomes 1 and sprites[0] is shown; Power 1 becomes 0 and the block is
            // destroyed without calling OnPowerChanged, which would need sprites[-1].
            if ((Power -= 1) > 0)
            {
                OnPowerChanged(Power);
            }
            else
            {
                this.DestroyAbility();
            }

            return true;
        }
        
        public override void OnUpdate(float dTime)
        {
        
        }
    }
}
