/*
 * Board chip whose power counts the hits it has left. Each explosion or adjacent match lowers
 * power by one and shows the next sprite from a group loaded from an asset bundle. At zero, the
 * chip notifies the color-chip collect handlers and is destroyed. Each digger also draws a
 * bordered tile, with an edge on every side where the neighbour holds no digger or soil. Inserting
 * or destroying a digger makes the diggers and soil on its four sides redraw, so shared edges stay
 * consistent.
 */
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
	public class DiggerElement : Chip, IPower, IBorder
	{
		public int Power { get; set; }

		public int ItemId { get; set; }

		public override string MechSetName
		{
			get
			{
				return "DiggerElement";
			}
		}

		public void Initialize(int itemId, int power)
		{
			this.ItemId = itemId;
			this.Power = power;
			// Sprite groups are indexed from zero and itemId from one, so itemId 1 picks group 0.
			this._currentSpriteGroup = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<SpriteCollection>(this._spriteCollectionBundleName, this._spriteCollectionName, true).GetSpriteGroup(itemId - 1);
			this.OnPowerChanged(this.Power);
		}

		public void OnPowerChanged(int toValue)
		{
			// Power n shows sprite n-1. OnInteract never calls this at power 0, which would index
			// -1.
			this.itemRenderer.sprite = this._currentSpriteGroup.sprites[toValue - 1];
		}

		public override bool OnExplode()
		{
			this.OnInteract();
			return true;
		}

		public override bool OnMatchNear(int nearId)
		{
			this.OnInteract();
			return true;
		}

		public bool OnInteract()
		{
			if (this.Power < 1)
			{
				return false;
			}
			base.MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", base.transform.position);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName, 0f);
			// Example: power 2 drops to 1 and swaps the sprite, while power 1 drops to 0 and
			// destroys the chip. Power that is already zero returns false with no effects.
			if ((this.Power = this.Power - 1) > 0)
			{
				this.OnPowerChanged(this.Power);
			}
			else
			{
				this.DestroyChip();
			}
			return true;
		}

		protected override void DestroyChip()
		{
			EventManager.Instance.Call<IMatch3ColorChipHandler>(delegate(IMatch3ColorChipHandler x)
			{
				x.OnColorChipCollect(this);
			});
			// The slot is captured before base.DestroyChip, so the neighbours can still be
			// refreshed from it afterwards.
			Slot slot = this.parentSlot;
			base.DestroyChip();
			this.RefreshSideBorders(slot);
		}

		public void RefreshBorders(Match3Field m3Field)
		{
			if (!this.parentSlot)
			{
				return;
			}
			using (Dictionary<int, int[]>.Enumerator enumerator = Utils.DirMap.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, int[]> keyValuePair = enumerator.Current;
					int[] value = keyValuePair.Value;
					Slot slot = m3Field.GetSlot(this.parentSlot.x + value[0], this.parentSlot.y + value[1]);
					// An edge shows a border when the neighbouring position has no slot, or its
					// slot holds neither a digger nor soil.
					this._tile.Env[keyValuePair.Key] = (slot == null || (slot.GetChild<DiggerElement>(false) == null && slot.GetChild<Soil>(true) == null));
				}
			}
			this._tile.UpdateState(false);
		}

		public void RefreshSideBorders(Slot parentSl = null)
		{
			this.parentSlot = ((parentSl == null) ? this.parentSlot : parentSl);
			if (!this.parentSlot)
			{
				return;
			}
			Match3Field match3Field = GameManager.Match3Module.FieldManager.Match3Field;
			global::Side[] allSides = Utils.allSides;
			for (int i = 0; i < allSides.Length; i++)
			{
				global::Side side = allSides[i];
				if (this.parentSlot[side] != null)
				{
					DiggerElement child = this.parentSlot[side].GetChild<DiggerElement>(false);
					if (child != null)
					{
						child.RefreshBorders(match3Field);
					}
					Soil child2 = this.parentSlot[side].GetChild<Soil>(true);
					if (child2 != null)
					{
						child2.RefreshBorders(match3Field);
					}
				}
			}
		}

		public override void OnInsert(Match3Engine.Core.Element toElement)
		{
			base.OnInsert(toElement);
			Match3Field match3Field = GameManager.Match3Module.FieldManager.Match3Field;
			this.RefreshBorders(match3Field);
			this.RefreshSideBorders(toElement as Slot);
		}

		public SpriteRenderer itemRenderer;

		[SerializeField]
		private string _spriteCollectionName = "DiggerElementArtCollection";

		[SerializeField]
		private string _spriteCollectionBundleName = "event_digger";

		[SerializeField]
		private BorderedTile _tile;

		private SpriteCollection.SpriteGroup _currentSpriteGroup;
	}
}
