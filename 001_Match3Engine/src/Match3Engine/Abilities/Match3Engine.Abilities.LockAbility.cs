/*
 * Lock placed over a chip, whose power counts the hits it has left and is shown by enabling one
 * skin renderer per level. A match, an explosion or a hammer hit lowers power by one. At zero, a
 * Destroy animation plays before the ability is removed. A match next to it counts only when the
 * parent chip passes IsAttackingChipOnMatchNear. Match locking follows the parent chip's
 * LockMatching.
 */
using System;
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using M3Creator;
using UnityEngine;
using UnityEngine.Serialization;

namespace Match3Engine.Abilities
{
	public class LockAbility : Ability, IPower
	{
		public int Power { get; set; }

		public void OnPowerChanged(int toValue)
		{
			for (int i = 0; i < this.skinRenderer.Length; i++)
			{
				// Renderers 0 through power-1 are enabled. For example, power 2 with three
				// renderers shows the first two, and power 0 hides them all.
				this.skinRenderer[i].enabled = (i <= toValue - 1);
			}
		}

		public void Initialize(int power)
		{
			this.Power = power;
			this.OnPowerChanged(this.Power);
		}

		public override void OnFocused()
		{
		}

		public override void OnUnfocused()
		{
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

		public override bool OnMatch()
		{
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);
			this.OnInteract();
			// The match still damages the lock, but this returns false whatever OnInteract
			// reported.
			return false;
		}

		public override bool OnExplode()
		{
			return this.OnInteract();
		}

		public override bool OnMatchNear(int nearId)
		{
			Chip chip = base.Parent as Chip;
			if (this.IsAttackingChipOnMatchNear(chip, nearId))
			{
				MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);
				return this.OnInteract();
			}
			return false;
		}

		private bool IsAttackingChipOnMatchNear(Chip root, int nearId)
		{
			// The check passes when the parent chip's CollectId is 56 and its Id equals the
			// matched nearId, when the chip has a Yogurt child, or when it is a Cap, Nut or
			// Umbrella.
			if (root.CollectId == 56 && root.Id == nearId)
			{
				return true;
			}
			if (root.GetChild<Yogurt>(false))
			{
				return true;
			}
			ChipType id = (ChipType)root.Id;
			return id == ChipType.Cap || id == ChipType.Nut || id == ChipType.Umbrella;
		}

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
				return "LockAbility";
			}
		}

		public override void DestroyAbility()
		{
			this.PlayAnimation("Destroy", false, true);
			base.DestroyAbility();
		}

		public override void OnHammerClick(HammerHandlerVisitor visitor)
		{
			// The hammer visitor receives OnInteract, so a hammer hit follows the same power rules
			// as a match.
			visitor.ApplyHammer(this, new Func<bool>(this.OnInteract));
		}

		public override bool OnDefaultClick(Slot selected)
		{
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

		[SerializeField]
		[FormerlySerializedAs("SkinOverride")]
		private SpriteRenderer[] skinRenderer;
	}
}
