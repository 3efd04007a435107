/*
 * Ice layered on a chip, whose power counts the hits it has left. Each hit plays crush effects,
 * lowers power and swaps the sprite, and the last hit destroys the ability. A direct match or an
 * explosion always hits the ice. A match next to it hits only when the parent chip is an Umbrella,
 * Nut, Cap or Shovel. Match locking follows the parent chip's LockMatching whenever the parent is
 * a chip.
 */
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
	public class Ice : Ability, IPower
	{
		public int Power { get; set; }

		public override bool LockMatch
		{
			get
			{
				if (base.Parent is Chip)
				{
					return (base.Parent as Chip).LockMatching;
				}
				return base.LockMatch;
			}
			set
			{
				base.LockMatch = value;
			}
		}

		public override string MechSetName
		{
			get
			{
				return "Ice";
			}
		}

		public void OnPowerChanged(int toValue)
		{
			// Power n shows sprites[n-1], so the array needs one sprite per power level, and power
			// must be at least 1 here.
			this.artRoot.SetFirstRenderer(this.sprites[toValue - 1]);
		}

		public void Initialize(int power)
		{
			this.SetPower(power);
		}

		public override void OnFocused()
		{
		}

		public override void OnUnfocused()
		{
		}

		public override bool OnMatch()
		{
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);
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
			Chip chip = base.Parent as Chip;
			if (this.CanCrushOnMatchNear(chip, nearId))
			{
				MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);
				this.OnInteract();
				return true;
			}
			return false;
		}

		private bool CanCrushOnMatchNear(Chip chip, int nearId)
		{
			return !(chip == null) && (chip is Umbrella || chip is Nut || chip is Cap || chip is Shovel);
		}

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

		public override void OnSwap(IHandlerVisitor visitor, global::Side swapSide)
		{
		}

		public override void OnMove(IHandlerVisitor visitor, Vector3 position, global::Side side)
		{
		}

		public void SetPower(int power)
		{
			this.Power = power;
			this.OnPowerChanged(power);
		}

		public override bool OnDefaultClick(Slot selected)
		{
			// A plain tap only plays tap feedback and never damages the ice.
			MechSet.PlayEffect<EffectBase>("TapEffect", base.transform.position);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName, 0f);
			this.PlayAnimation(this._tapAnimClipName, false, true);
			return false;
		}

		public override bool OnInteract()
		{
			if (this.Power < 1)
			{
				return false;
			}
			base.MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", base.transform.position);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName, 0f);
			// Example: power 3 drops to 2 and shows sprites[1], while power 1 drops to 0 and
			// destroys the ability without changing the sprite.
			if ((this.Power = this.Power - 1) > 0)
			{
				this.OnPowerChanged(this.Power);
			}
			else
			{
				this.DestroyAbility();
			}
			return true;
		}

		public Sprite[] sprites;
	}
}
